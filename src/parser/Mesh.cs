// SKELETON
namespace parser { public class Mesh { } }
