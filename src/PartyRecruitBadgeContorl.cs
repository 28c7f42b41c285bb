// SKELETON
public class PartyRecruitBadgeContorl { }
