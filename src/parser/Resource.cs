// SKELETON
namespace parser { public class Resource { } }
