// SKELETON (lead)
namespace misaRex { public class GameMain { public static GameMain getInstance(){throw null;} public void setAppFooter(bool b){} public void setAppFooterEnable(bool b){} public static void initialize(){} } }
