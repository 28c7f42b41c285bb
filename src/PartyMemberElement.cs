// SKELETON
public class PartyMemberElement { }
