/*
 * Static bridge from Unity C# to the app's Android Java code. Each public method reaches a Java
 * class through AndroidJavaClass and either calls a static method on it or first reads an object
 * from a static field (eko_ on Eko, m_instance on AppAlarm, currentActivity on UnityPlayer) and
 * calls an instance method on that. Most methods share one shape: return a default in
 * BUILD_UNITY_DEV builds, return it again when isEnable reports a non-Android platform, otherwise
 * make the JNI call inside try/catch, log any exception at level 4 and fall back to the default.
 * Most getters default to -1 or to an empty String, and most setters default to false. The one
 * piece of mutable state is m_popupViewFlag, which startPopup sets and getStatusPopup reads, so
 * popup status means something only after startPopup has been called.
 */
using UnityEngine;
using belmelin;

namespace wrap
{
    /// <summary>
    /// JNI共通クラス
    /// </summary>
    public class JavaNativeInterface
    {

        //ポップアップ表示中の状態保持フラグ
        private static bool m_popupViewFlag = false;

        //----------------------------------------------------------------
        // 端末普遍情報取得
        //----------------------------------------------------------------
        //携帯電話の言語（China以外はGlobalと同じ処理としたため、Globalのメソッド名を変更しない）
        public static int getPhoneLanguage()
        {
            // -1 is returned both off Android and when the Java call throws, so the value alone
            // does not say which happened. There is no BUILD_UNITY_DEV check here, so a dev build
            // running on a device still queries PhoneInfo.
            int result = -1;

            // isEnable writes a level-4 log line each time it sees a non-Android platform, so in
            // the editor every call to this method adds one log entry.
            if (!isEnable()) {
                return result;
            }

            // The using block disposes the AndroidJavaClass handle as soon as the block exits, and
            // it does so even when CallStatic throws.
            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko.PhoneInfo")){
                
                    // CallStatic<int> needs a Java static method of that exact name that returns
                    // int. If the class or method is missing, an exception is thrown and caught
                    // below, and result stays -1.
                    result = pluginClass.CallStatic<int>("getLanguage");

                }

            } catch (System.Exception e) {
                // Level 4 is the level every catch in this class logs at. The message carries the
                // wrapper's name and the full exception text.
                Utilwl3d.log(4, "JavaNativeInterface.getPhoneLanguage: error=" + e.ToString());
            }

            return result;
        }

        //携帯電話の言語（ネイティブ文字列）
        public static String getNativePhoneLanguage()
        {
            // Starting with a constructed empty String means non-Android runs and failed calls
            // both return empty text, never null.
            String result = new String(string.Empty);

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko.PhoneInfo")){
                
                    // The Java string is wrapped in a new String. If the call throws, this
                    // assignment never runs and the empty default above is returned.
                    result = new String(pluginClass.CallStatic<string>("getNativeLanguage"));

                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.getNativePhoneLanguage: error=" + e.ToString());
            }

            return result;
        }
        //携帯電話の国情報（アプリ制御用・未設定時は""を返却）
        public static String getPhoneCountry()
        {
            // Works like getNativePhoneLanguage but calls a different PhoneInfo method. Empty text
            // therefore covers non-Android, exceptions and whatever Java returns when no country
            // is set.
            String result = new String(string.Empty);

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko.PhoneInfo")){
                
                    result = new String(pluginClass.CallStatic<string>("getNativeCountry"));

                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.getPhoneCountry: error=" + e.ToString());
            }

            return result;
        }
        //----------------------------------------------------------------
        // ログイン情報取得
        //----------------------------------------------------------------
        //ログインIDの取得
        public static String getLoginId()
        {
            // The login getters check BUILD_UNITY_DEV before isEnable. In dev builds they return
            // before isEnable runs, so its platform log line is not written.
            String result =  new String(string.Empty);

            // In BUILD_UNITY_DEV builds no Java call is made even on a device, so the login ID is
            // always empty there.
            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //接続IDの取得は無し
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppInfo")){

                    // The Java method called here is getConnectId. The C# wrapper named
                    // getConnectId further down calls getConnectSessionId instead, so the two
                    // wrappers return different values.
                    result =  new String(pluginClass.CallStatic<string>("getConnectId"));

                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.getLoginId: error=" + e.ToString());
            }

            return result;
        }

        //ログインパスワードの取得
        public static String getLoginPassword()
        {
            // Same two early exits as getLoginId. The password comes from AppInfo.getConnectPw and
            // is wrapped in a String; every other path returns empty text.
            String result = new String(string.Empty);

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //接続PWの取得は無し
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppInfo")){

                    result = new String(pluginClass.CallStatic<string>("getConnectPw"));

                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.getLoginPassword: error=" + e.ToString());
            }

            return result;
        }
        //ネイティブ側からGoogleの認証Tokenの取得
        public static String getGoogleAuthToken()
        {
            // Unlike the AppInfo getters, this one needs an object: it reads the static field eko_
            // on the Eko class and calls an instance method on it.
            String result = new String(string.Empty);

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //の取得は無し
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){
            
                    // Reading the eko_ field and calling the method both sit inside the try, so a
                    // failure at either step is logged and the empty default is kept.
                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        
                        // The nested using blocks dispose the fetched instance first and then the
                        // class handle.
                        result = new String(instanceAct.Call<string>("getGoogleAuthToken"));

                    }
                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.getGoogleAuthToken: error=" + e.ToString());
            }

            return result;
        }

        //ログイン配信用アプリIDの取得
        public static String getConnectAppId()
        {
            // Same shape as getLoginId, but it reads the app ID from AppInfo.getConnectAppId.
            // Empty text stands for a dev build, a non-Android platform or a failed call.
            String result = new String(string.Empty);

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //の取得は無し
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppInfo")){

                    result = new String(pluginClass.CallStatic<string>("getConnectAppId"));

                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.getConnectAppId: error=" + e.ToString());
            }

            return result;
        }

        //ログインセッションIDの取得
        public static String getConnectId()
        {
            // Reads AppInfo.getConnectSessionId, not getConnectId, despite the wrapper's name. The
            // result is empty in dev builds, off Android and on failure.
            String result = new String(string.Empty);

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //の取得は無し
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppInfo")){

                    result = new String(pluginClass.CallStatic<string>("getConnectSessionId"));

                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.getConnectId: error=" + e.ToString());
            }

            return result;
        }
        //端末固有識別情報
        public static String getAndroidId()
        {
            // There is no BUILD_UNITY_DEV check here, so a dev build on an Android device still
            // reads the ID through PhoneInfo.
            String result  =  new String(string.Empty);

            if(!isEnable()){
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko.PhoneInfo")){

                    result = new String(pluginClass.CallStatic<string>("getAndroidId"));

                }
            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.getAndroidId: error=" + e.ToString());
            }
            return result;
        }
        //----------------------------------------------------------------
        // ログイン情報設定
        //----------------------------------------------------------------
        //セッションIDの設定
        public static bool setAppInfoCookie(String connectSessionId)
        {
            // The setters return true only once the Java call has returned without throwing. false
            // means a dev build, a non-Android platform or a failed call.
            bool result = false;

            // Unlike setPopupUrl or setMail, this setter reports false in BUILD_UNITY_DEV, so
            // callers see the dev build as a failed save.
            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //の有効化は無し
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){
            
                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        
                        // ToString turns the argument into a plain string for JNI. A null argument
                        // throws here, the exception is caught, and false is returned.
                        instanceAct.Call("saveConnectSessionId", connectSessionId.ToString());

                        // result is set only after the void Java call returns, so an exception
                        // thrown inside the Java method also leaves false.
                        result = true;
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.setAppInfoCookie: error=" + e.ToString());
            }

            return result;
        }
        //移行コードの設定
        public static bool setMigrationId(String migrationId)
        {
            // Same flow as setAppInfoCookie: the code goes to saveMigrationId on the eko_
            // instance. Dev builds, non-Android platforms and failures all give false.
            bool result = false;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //の有効化は無し
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){
            
                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        
                        instanceAct.Call("saveMigrationId", migrationId.ToString());

                        result = true;
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.setMigrationId: error=" + e.ToString());
            }

            return result;
        }
        //スマートフォン連携コードの設定
        public static bool setSmartphoneMigrationId(String migrationId)
        {
            // Same as setMigrationId, but the value goes to saveSmartphoneMigrationId.
            // getSmartphoneMigrationId reads it back through a Java getter of the matching name.
            bool result = false;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //の有効化は無し
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){
            
                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        
                        instanceAct.Call("saveSmartphoneMigrationId", migrationId.ToString());

                        result = true;
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.setSmartphoneMigrationId: error=" + e.ToString());
            }

            return result;
        }
        //----------------------------------------------------------------
        // ビルド構成・バージョン情報取得
        //----------------------------------------------------------------
        //LicnseのeventUrlの取得
        public static String getEventUrl()
        {
            // Empty text is the result in dev builds, off Android and when AppInfo.getEventPageUrl
            // throws. Otherwise it is the Java string, wrapped in a String.
            String result = new String(string.Empty);

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //eventUrl取得は無し
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppInfo")){

                    result = new String(pluginClass.CallStatic<string>("getEventPageUrl"));

                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.getEventUrl: error=" + e.ToString());
            }

            return result;
        }
        //設定値の取得
        public static int getBuildSetting()
        {
            // -1 serves as "unknown": dev builds, non-Android platforms and exceptions all return
            // it. Any other number is whatever AppInfo.getConnectionEnvironmentID reports.
            int result = -1;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //BuildSetting取得は無し
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppInfo")){
                
                    result = pluginClass.CallStatic<int>("getConnectionEnvironmentID");

                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.getBuildSetting: error=" + e.ToString());
            }

            return result;
        }
        
        //メインアプリのアプリバージョンを取得
        public static String getAppVersion()
        {
            // The dev-build and platform checks come in the same order as the other AppInfo
            // getters, so empty text here never comes from Java unless Java itself returns it.
            String result = new String(string.Empty);

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppInfo")){

                    result = new String(pluginClass.CallStatic<string>("getAppVersion"));

                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.getAppVersion: error=" + e.ToString());
            }

            return result;
        }
        //UnityからネイティブAPIを通して、ログイン情報設定が終わっていればtrueを返す
        public static int getLoginPossible()
        {
            // Turns a Java boolean into a three-state int. It is -1 when no call was made or the
            // call failed, 1 when isFinishedLoginDataSettings returned true, and 0 when it
            // returned false. For example, on a device in a non-dev build with login data not yet
            // set, the call returns false and this method returns 0.
            int connectPos = -1;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //接続終了待ちは無し
                return connectPos;
            }

            if (!isEnable()) {
                return connectPos;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){

                    using( AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        // The ternary maps true to 1 and false to 0. An exception skips the
                        // assignment, so -1 survives.
                        connectPos = instanceAct.Call<bool>("isFinishedLoginDataSettings")?1:0;
                    }
                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.getLoginPossible: error=" + e.ToString());
            }

            return connectPos;
        }
        //ログイン情報設定
        public static int isFinishedNativeLoginPhase()
        {
            // Uses the same -1/0/1 encoding as getLoginPossible, but asks the eko_ instance
            // isFinishedNativeLoginPhase. A caller polling for 1 gets -1 for good in the editor.
            int result = -1;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //ログイン取得は無し
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){
                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                    
                        result = instanceAct.Call<bool>("isFinishedNativeLoginPhase")?1:0;
                    
                    }
                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.isFinishedNativeLoginPhase: error=" + e.ToString());
            }

            return result;
        }

        //端末情報をJAVAサーバーに送信して、Appstart ログを作成する
        public static bool sendStartedAppLog(String uid)
        {
            // This method has no BUILD_UNITY_DEV guard, so a dev build on Android still sends the
            // log call, only with a different stage value.
            bool result = false;

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko.Browser")){

                    // stage is 0 only for BUILD_CONNECT_REAL. Every other build type,
                    // BUILD_UNITY_DEV included, sends 2.
                    int stage = ( util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_CONNECT_REAL )?0:2;

                    // Concatenating with an empty string turns util.AppInfo.appId into text,
                    // whatever its type. The arguments stage, appId and uid go in that order,
                    // which must match the Java signature for the method to be found.
                    pluginClass.CallStatic("sendStartedAppLog" ,stage, "" + util.AppInfo.appId , uid.ToString());

                    // true only means the request was handed to Java. getStatusAppStartLog is what
                    // reports the send state afterwards.
                    result = true;

                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.sendStartedAppLog: error=" + e.ToString());
            }

            return result;
        }

        //appstart ログの送信状態を取得(0 送信待ち/1 送信完了)
        public static int getStatusAppStartLog()
        {
            // -1 comes on top of the Java codes 0 and 1. It is returned off Android and when the
            // call throws, so a caller can tell it apart from the pending state 0.
            int status = -1;
            if (!isEnable()) {
                return status;
            }

            try {
                //javaのインスタンス取得
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko.Browser")){

                    //Java側のgetStatusAppStartLog()メソッドから実行結果を取得
                    status = pluginClass.CallStatic<int>("getStatusAppStartLog");

                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.getStatusAppStartLog: error=" + e.ToString());
            }
            return status;
        }
        //ブラウザを解放
        public static bool releaseBrowser()
        {
            // There is no build-setting check. On Android this calls Browser.ReleaseBrowser, and
            // true means that call returned without an exception.
            bool result = false;

            if (!isEnable()) {
                return result;
            }

            try {

                // Release browser memory
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko.Browser")){

                    pluginClass.CallStatic("ReleaseBrowser");

                    //成功結果
                    result = true;

                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.releaseBrowser: error=" + e.ToString());
            }

            return result;

        }
        //ブラウザを起動
        public static bool startBrowserURL(String url ,int jumpId , int maxCharacterLevel)
        {
            bool result = false;

            // Dev builds don't open a browser. They log the target URL and jumpId at LOG_SYSTEM
            // and report success, so code that branches on the result carries on as if the page
            // had opened. maxCharacterLevel is not logged.
            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //ブラウザ起動無し (開くはずのページをログに残す)
                Utilwl3d.log(Utilwl3d.LOG_SYSTEM, "startBrowserURL: " + url + " jumpId=" + jumpId);
                return true;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){
                    using( AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        // The URL goes to JNI as a plain string; jumpId and maxCharacterLevel go
                        // as Java ints, in that order.
                        instanceAct.Call("startBrowserURL",url.ToString(),jumpId,maxCharacterLevel);
                        result = true;
                    }
                }

            } catch (System.Exception e) {
                //CallStatic Error で強制落ちした端末があるため、ERRORログ出力
                Utilwl3d.log(4, "JavaNativeInterface.startBrowserURL: error=" + e.ToString());
            }

            return result;
        }
        //ブラウザを起動
        public static bool webAccess(String url)
        {
            // No dev-build check here. On Android the current Unity activity is fetched and handed
            // to the Java side with the URL.
            bool result = false;

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClassPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){

                    //UnityPlayerのインスタンスを取得
                    using(AndroidJavaObject instanceAct = pluginClassPlayer.GetStatic<AndroidJavaObject>("currentActivity")){

                        //プラグインのインスタンスを取得
                        using(AndroidJavaObject pluginClass = new AndroidJavaClass("jp.co.torteza.eko.WebAccess")){

                            // The URL goes first and the activity object from
                            // UnityPlayer.currentActivity second. The nested using blocks dispose
                            // the activity reference and both class handles after the call.
                            pluginClass.CallStatic("contact",url.ToString(), instanceAct);

                            result = true;
                        }
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.webAccess(): error=" + e.ToString());
            }

            return result;
        }
        //アプリライフサイクルの切り替え(ブラウザでゲームを開始した場合の遷移)処理
        public static bool startActivityAppli()
        {
            // Calls startActivityAppli on the current Unity activity itself, not on a plugin
            // class, so that method has to exist on the running activity's Java class.
            bool result = false;

            if (!isEnable()) {
                return result;
            }

            try {

                AndroidJavaClass pluginUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                // currentActivity is read each time this runs, so the call reaches whichever
                // activity Unity reports at that moment.
                AndroidJavaObject instanceAct = pluginUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                //起動
                instanceAct.Call("startActivityAppli");

                //処理成功
                result = true;

            } catch (System.Exception e) {
                result = false;
                Utilwl3d.log(4, "JavaNativeInterface.startActivityAppli(): error=" + e.ToString());
            }

            return result;

        }
        //-------------------------------------
        //  ScreenShot準備
        //-------------------------------------
        //スクリーンショットを保存
        public static bool saveScreenShot(string fileName, int width, int height)
        {
            // Returns savePicture's own boolean. false can mean the Java side reported failure,
            // the platform is not Android, or the call threw.
            bool result = false;

            if (!isEnable())
            {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClassPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
                
                    using(AndroidJavaObject instanceAct = pluginClassPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
                        
                        using(AndroidJavaObject pluginClass = new AndroidJavaClass("jp.co.torteza.eko.ScreenShot")){
    
                            // The arguments go in the order activity, fileName, width, height;
                            // width and height pass unchanged as Java ints.
                            result = pluginClass.CallStatic<bool>("savePicture",instanceAct,fileName,width,height);
                
                        }
                    }
                }
                
            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.saveScreenShot(): error=" + e.ToString());
            }

            return result;
        }

        //アプリ起動モード設定
        public static bool setScreenMode(int mode)
        {
            bool result = false;

            // Reports true in dev builds, so orientation setup is treated as done without touching
            // Java, unlike the login setters above, which report false there.
            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //物理アプリ以外は無し
                return true;
            }

            if (!isEnable()) {
                return result;
            }

            try {
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppInfo")){

                    // mode goes unchanged to setScreenOrientation. Nothing here checks its range,
                    // so the valid values are whatever the Java side accepts.
                    pluginClass.CallStatic("setScreenOrientation", mode);

                    result = true;
                }
                
            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.setScreenMode: error=" + e.ToString());
            }

            return result;
        }
        // 情報ダイアログ表示
        public static bool openInfomationDialog(int type)
        {
            bool result = false;

            // Reports true in dev builds, so callers go on as if the dialog had been shown.
            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                // 物理アプリ以外は無し
                return true;
            }

            if (!isEnable()) {
                return result;
            }

            try {
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){
            
                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        // type goes as a Java int. The method name's spelling must match the Java
                        // method exactly, because JNI finds methods by name.
                        instanceAct.Call("openInfomationDialog",type);

                            result = true;
                    }
                }
                
            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.openInfomationDialog: error=" + e.ToString());
            }

            return result;
        }


        //----------------------------------
        //	ポップアップ表示待機用プロパティ設定
        //----------------------------------
        public static void initStatusPopup()
        {
            // With the flag cleared, getStatusPopup answers 0 without calling Java until the next
            // startPopup that succeeds.
            m_popupViewFlag = false;
        }


        //個別通知の処理
        public static bool setPopupUrl(String url){
            
            // Loads a URL through loadPopupUrl but never touches m_popupViewFlag, so
            // getStatusPopup keeps returning 0 unless startPopup has also succeeded.
            bool result = false;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //物理アプリ以外はJNI経由の処理は無し
                return true;
            }

            if(!isEnable()){
                return result;
            }

            try{
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){

                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        instanceAct.Call("loadPopupUrl", url.ToString());
                        
                        result = true;
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.setPopupUrl: error=" + e.ToString());
            }
            return result;
        }

        //ポップアップ通知機能　1/2(個別通知)
        public static bool startPopup(String url, String appVer)
        {
            //Webポップアップの「×」ボタン有効に変更
            return startPopup(url , appVer, true);
        }
        //ポップアップ通知機能　2/2(表示制御対応)
        public static bool startPopup(String url, String appVer ,bool hitClose){
            
            // The order of steps matters for the flag. Dev builds and non-Android platforms return
            // before the flag is touched; after that, initStatusPopup clears it, and it becomes
            // true only after the Java startPopup call returns.
            bool result = false;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //物理アプリ以外はJNI経由の処理は無し
                return true;
            }

            if(!isEnable()){
                return result;
            }
            //表示中フラグの初期化
            initStatusPopup();

            try{
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){

                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        // hitClose goes third as a Java boolean. The two-argument overload always
                        // passes true.
                        instanceAct.Call("startPopup", url.ToString(),appVer.ToString() ,hitClose);
                        
                        //表示中フラグを立てる
                        m_popupViewFlag = true;

                        result = true;
                    }
                }

            } catch (System.Exception e) {
                //表示中フラグを下す
                m_popupViewFlag = false;

                Utilwl3d.log(4, "JavaNativeInterface.startPopup: error=" + e.ToString());
            }
            return result;
        }
        
        //個別通知の表示状態を取得する
        public static int getStatusPopup()
        {
            // There are three kinds of answer: 0 when no popup was started or startPopup failed,
            // -1 when the call cannot be made or throws, and otherwise the int returned by Java
            // getStatusPopup.
            int resultPopup = -1;

            // This check runs before isEnable, so in the editor, where startPopup never sets the
            // flag, this returns 0 without writing isEnable's log line.
            if(!m_popupViewFlag){
                //一度も通知を表示してなければ、正常に通知を終了したことにする
                return 0;
            }

            if(!isEnable() || !m_popupViewFlag){
                //ポップアップ未表示中は、何も実行しない
                m_popupViewFlag = false;
                return resultPopup;
            }

            try{
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){

                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        // Reading a status does not clear the flag, so repeated polling keeps
                        // asking Java until initStatusPopup or the next startPopup resets it.
                        resultPopup = instanceAct.Call<int>("getStatusPopup");
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.getStatusPopup: error=" + e.ToString());
            }
            return resultPopup;
        }

        //個別通知表示中のポップアップを閉じるメソッド
        public static bool closePopup()
        {
            // Calls closeWebDialog but leaves m_popupViewFlag as it is, so getStatusPopup still
            // asks Java after the popup is closed.
            bool result = false;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //物理アプリ以外はJNI経由の処理は無し
                return true;
            }

            if(!isEnable()){
                return result;
            }

            try{
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){

                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        
                        instanceAct.Call("closeWebDialog");

                        result = true;
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.closePopup: error=" + e.ToString());
            }
            return result;
        }
        
        //ポップアップで選択したURLをUnity側に渡す
        public static String getPopupSelectURL(){
            String result = new String(string.Empty);

            // Empty text means a dev build, a non-Android platform or a failed call, and it is
            // also what a caller sees if no URL was chosen and Java returns empty.
            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //物理アプリ以外はJNI経由の処理は無し
                return result;
            }

            if(!isEnable()){
                return result;
            }

            try{
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){

                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){

                        // The Java method is getPopUpUrl, with a capital U, which differs from
                        // this wrapper's spelling; the JNI lookup needs Java's exact name.
                        result = new String(instanceAct.Call<string>("getPopUpUrl"));
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.getPopupSelectURL: error=" + e.ToString());
            }
            return result;
        }

        //ネイティブ側から固有情報UserAgentを取得する処理
        public static String getUserAgent()
        {
            // A static read on AppInfo, unlike the Eko getters around it, which go through the
            // eko_ instance.
            String userAgent = new String(string.Empty);

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //Unity実行単体起動時は、ネイティブ情報は取得できないので制御終了
                return userAgent;
            }

            if(!isEnable()){
                return userAgent;
            }

            try{
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppInfo")){

                    userAgent = new String(pluginClass.CallStatic<string>("getUserAgent"));
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.getUserAgent: error=" + e.ToString());
            }
            return userAgent;
        }

        //ネイティブ側からappdriver 用のSERVICE_KEY情報を取得
        public static String getAppDriverSiteKey()
        {
            // The key is read from the eko_ instance. Empty text stands for a dev build, a
            // non-Android platform or a failed call.
            String serviceKey = new String(string.Empty);

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //Unity実行単体起動時は、ネイティブ情報は取得できないので制御終了
                return serviceKey;
            }

            if(!isEnable()){
                return serviceKey;
            }

            try{
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){

                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        
                        serviceKey = new String(instanceAct.Call<string>("getAppDriverSiteKey"));
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.getAppDriverSiteKey: error=" + e.ToString());
            }
            return serviceKey;
        }
        //ネイティブ側から移行コードを取得
        public static String getMigrationId()
        {
            // Returns the code the Java side gives from getMigrationId. It is empty in dev builds,
            // off Android and on failure.
            String migrationId = new String(string.Empty);

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //Unity実行単体起動時は、ネイティブ情報は取得できないので制御終了
                return migrationId;
            }

            if(!isEnable()){
                return migrationId;
            }

            try{
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){

                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        
                        migrationId = new String(instanceAct.Call<string>("getMigrationId"));
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.getMigrationId: error=" + e.ToString());
            }
            return migrationId;
        }
        //ネイティブ側からスマートフォン連携用の移行コードを取得
        public static String getSmartphoneMigrationId()
        {
            // Same shape as getMigrationId, but reads the smartphone code through
            // getSmartphoneMigrationId on the eko_ instance.
            String migrationId = new String(string.Empty);

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //Unity実行単体起動時は、ネイティブ情報は取得できないので制御終了
                return migrationId;
            }

            if(!isEnable()){
                return migrationId;
            }

            try{
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){

                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        
                        migrationId = new String(instanceAct.Call<string>("getSmartphoneMigrationId"));
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.getSmartphoneMigrationId: error=" + e.ToString());
            }
            return migrationId;
        }

        //ネイティブ側からappdriver 用のSITE_ID情報を取得
        public static int getAppDriverSiteId()
        {
            // -1 means no value could be read. Any other int is passed through exactly as
            // getAppDriverSiteId returns it.
            int siteId = -1;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //Unity実行単体起動時は、ネイティブ情報は取得できないので制御終了
                return siteId;
            }

            if(!isEnable()){
                return siteId;
            }

            try{
                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){

                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        
                        siteId = instanceAct.Call<int>("getAppDriverSiteId");
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.getAppDriverSiteId: error=" + e.ToString());
            }
            return siteId;
        }


        //License JSONからライセンスレベルを取得する処理
        public static int getConnectLvlLicense()
        {
            int conLicense = -1;

            if (!isEnable()) {
                return conLicense;
            }

            //license.jsonからConnectLicenseを取得できるメソッドがないのでスルー

            return 0;
        }

        //ConnectIdChangeのチェック
        public static bool checkMigration(String connectAppId)
        {
            // Returns false in dev builds, off Android and on failure, as well as when Java itself
            // answers false.
            bool result = false;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                return result;
            }

            if(!isEnable()){
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){

                    // A static call on the Eko class itself, unlike most Eko calls here, which
                    // first fetch the eko_ instance.
                    result = pluginClass.CallStatic<bool>("checkMigration",connectAppId.ToString());

                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.checkMigration: error=" + e.ToString());
            }

            return result;
        }
        //メールを起動
        public static bool setMail(String title,String body)
        {
            bool result = false;

            // Dev builds report true, so a mail flow carries on without a mail app being opened.
            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //Unity実行単体起動時は、ネイティブ情報は取得できないので制御終了
                return true;
            }

            if(!isEnable()){
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){
                    using( AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        // Both title and body go through ToString; a null for either one throws,
                        // the exception is caught, and false is returned.
                        instanceAct.Call("startMail",title.ToString(),body.ToString());
                        result = true;
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.setMail: error=" + e.ToString());
            }

            return result;
        }
//社内用 引継ぎ機能向け
        public static bool saveTransferAccountData(String connectId,String connectPw)
        {
            bool result = false;

            // Reports true in dev builds without saving anything.
            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                // Unity実行単体起動時は、ネイティブ情報は取得できないので制御終了
                return true;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){
            
                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        
                        // The ID and password go to Java together in one call. A null argument
                        // makes ToString throw, and the method returns false.
                        instanceAct.Call("saveTransferAccountData",connectId.ToString(), connectPw.ToString());

                        result = true;
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.saveTransferAccountData: error=" + e.ToString());
            }

            return result;
        }
//端末起動時に設定したカテゴリIDを取得する処理
        public static int getAwakeCategoryId()
        {
            // The default is 0, not -1, so 0 comes back for dev builds, non-Android platforms and
            // failures as well as when AppInfo.getAppStartMode itself answers 0.
            int catId = 0;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                // Unity実行単体起動時は、ネイティブ情報は取得できないので制御終了
                return catId;
            }

            if (!isEnable()) {
                return catId;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppInfo")){

                    catId = pluginClass.CallStatic<int>("getAppStartMode");

                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.getAwakeCategoryId: error=" + e.ToString());
            }

            return catId;
        }

        //端末ローカルプッシュの全消去初回異動分
        public static bool clearLocalNotify()
        {
            // The overload without parameters passes -1, which clearLocalNotify(int) sends to Java
            // as the text "-1".
            return clearLocalNotify(-1);
        }
        //端末ローカルプッシュの全消去
        public static bool clearLocalNotify(int id)
        {
            bool result = false;

            // Dev builds report true, so notification cleanup counts as done without any Java
            // call.
            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                // Unity実行単体起動時は、ネイティブ情報は取得できないので制御終了
                return true;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppAlarm")){

                    // AppAlarm is reached through its static m_instance field rather than eko_.
                    // Both notification calls fail, and are logged, if that field cannot be read.
                    using( AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("m_instance")){
                        // ""+id turns the int into a string, so Java receives text; for example,
                        // id 5 is sent as "5".
                        instanceAct.Call("clearLocalNotify",""+id);
                        result = true;
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.clearLocalNotify: error=" + e.ToString());
            }

            return result;
        }
        //端末ローカルプッシュの登録
        public static bool setLocalNotify(int id, int cat, int sec, String text){
            bool result = false;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                // Unity実行単体起動時は、ネイティブ情報は取得できないので制御終了
                return true;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppAlarm")){

                    using( AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("m_instance")){
                        // The id goes as text, as in clearLocalNotify, while cat and sec stay Java
                        // ints. For example, setLocalNotify(3, 1, 600, text) sends "3", 1, 600 and
                        // the text, and returns Java's boolean. An exception leaves false.
                        result = instanceAct.Call<bool>("setLocalNotify",""+id,cat,sec,text.ToString());
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.setLocalNotify: error=" + e.ToString());
            }

            return result;
        }
        //端末ローカルプッシュの数の取得
        public static int getCountOfLocalNotify()
        {
            int result = 0;
            return result;
        }
        //----------------------------------------------------------------
        //ネットワーク情報取得
        //----------------------------------------------------------------
        //ネットワーク情報取得
        public static bool isNetworkEnable()
        {
            // Returns false both when PhoneInfo.isConnected answers false and when the query can't
            // run, so false alone doesn't separate "offline" from "unknown".
            bool netEnable =false;

            if (!isEnable()) {
                return netEnable;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko.PhoneInfo")){
                
                    netEnable = pluginClass.CallStatic<bool>("isConnected");

                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.isNetworkEnable: error=" + e.ToString());
            }

            return netEnable;
        }
        //----------------------------------------------------------------
        // デバッグフラグの制御
        //----------------------------------------------------------------

        //ネイティブ側の環境設定からLOG出力制御を取得
        public static bool getDebugLogFlag()
        {
            // Dev builds, non-Android platforms and failures all give false, so debug logging
            // counts as off unless Java reports true.
            bool logFlag = false;

            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                //Unity実行単体起動時は、ネイティブ情報は取得できないので制御終了
                return logFlag;
            }

            if (!isEnable()) {
                return logFlag;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.AppInfo")){

                    logFlag = pluginClass.CallStatic<bool>("getDebugLogFlag");

                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.getDebugLogFlag: error=" + e.ToString());
            }

            return logFlag;
        }

        //端末の全メモリ取得
        public static long getTotalMemorySize()
        {
            long size = 0;

            // Off Android a fixed constant is returned instead of a measurement, so editor runs
            // see a nonzero size.
            if (!isEnable()) {
                //エディタ時
                size = 0x00C00000;
                return size;
            }

            // The handles are declared outside the try so the finally block can dispose whichever
            // of them were created; here explicit Dispose calls take the place of the using blocks
            // used elsewhere.
            AndroidJavaClass pluginClass = null;
            AndroidJavaObject instanceAct = null;

            try {
                pluginClass = new AndroidJavaClass( "java.lang.Runtime" );
		        // java.lang.Runtime.getRuntime returns the runtime object of the current Java
		        // process, and totalMemory is then read from that object.
		        instanceAct = pluginClass.CallStatic<AndroidJavaObject>("getRuntime");
                size = instanceAct.Call<long>("totalMemory");
            } catch ( System.Exception e ) {
                // On any exception size goes back to 0, which tells a failure apart from the
                // constant returned off Android.
                size = 0;
                Utilwl3d.log(4, "JavaNativeInterface.getTotalMemorySize(): error=" + e.ToString() );
            }finally{
                // The instance is disposed before the class handle. The null checks cover a
                // failure that happens before either one was created.
                if (instanceAct != null) instanceAct.Dispose();
                if (pluginClass != null) pluginClass.Dispose();
                instanceAct = null;
                pluginClass = null;
            }

            return size;
        }

        //端末のフリーメモリ取得
        public static long getFreeMemorySize()
        {
            long size = 0;

            if (!isEnable()) {
                size = 0x00C00000;
                return size;
            }

            AndroidJavaClass pluginClass = null;
            AndroidJavaObject instanceAct = null;

            try {
                pluginClass = new AndroidJavaClass( "java.lang.Runtime" );
                instanceAct = pluginClass.CallStatic<AndroidJavaObject>("getRuntime");
                // Runtime.freeMemory gives the unused space in the Java heap of this process.
                size = instanceAct.Call<long>("freeMemory");
            } catch ( System.Exception e ) {
                size = 0;
                Utilwl3d.log(4, "JavaNativeInterface.getFreeMemorySize(): error=" + e.ToString() );
            }finally{
                if (instanceAct != null) instanceAct.Dispose();
                if (pluginClass != null) pluginClass.Dispose();
                instanceAct = null;
                pluginClass = null;
            }

            return size;
        }

        //----------------------------------------------------------------
        // ワンタイムパスワード
        //----------------------------------------------------------------
        //UnityのRuningPlatformがAndroidのみ実行する制御
        private static bool isEnable()
        {
            // Only RuntimePlatform.Android passes. Any other platform, the editor included, logs
            // the platform at level 4 and returns false.
            if( Application.platform != RuntimePlatform.Android) {
            Utilwl3d.log(4,"JavaNativeInterface.isEnable(): platform=" + Application.platform );
                return false;
            }
            return true;
        }

        //TermUUIDの取得
        public static String getTermUUID()
        {
            String termUUID = new String(string.Empty);

            // Dev builds return empty text without calling Java, and so does a non-Android
            // platform.
            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                return termUUID;
            }

            if (!isEnable()) {
                return termUUID;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){

                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        
                        // The UUID is read from the eko_ instance and wrapped in a String; if the
                        // read throws, the empty default is kept.
                        termUUID = new String(instanceAct.Call<string>("getTermUUID"));
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.getTermUUID: error=" + e.ToString());
            }
            return termUUID;
        }

        //TermUUIDを削除
        public static bool DeleteTermUUID()
        {
            bool result = false;

            // Returns false in dev builds, unlike the notification setters, which report true
            // there.
            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                return result;
            }

            if (!isEnable()) {
                return result;
            }

            try {

                // Call static method
                using(AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.eko_main.Eko")){
                    using(AndroidJavaObject instanceAct = pluginClass.GetStatic<AndroidJavaObject>("eko_")){
                        // Clearing is done by saving string.Empty through saveTermUUID; no
                        // separate delete method is called.
                        instanceAct.Call("saveTermUUID",string.Empty);
                        result = true;
                    }
                }

            } catch (System.Exception e) {
                Utilwl3d.log(4, "JavaNativeInterface.DeleteTermUUID: error=" + e.ToString());
            }

            return result;
        }

        //Adjustイベント
        public static void sendAdjustEvent(string eventToken)
        {

            // Returns nothing, so a caller can't see whether the event was passed on; failures
            // only appear in the log.
            if(util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV){
                return;
            }

            if (!isEnable()) {
                return;
            }

            try {

                // The static method lives on a BrowserActivity class in a different Java package
                // from Eko and AppInfo. eventToken is passed as it is, without ToString.
                using (AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.torteza.android.connect.BrowserActivity"))
                {

                    pluginClass.CallStatic("sendAdjustEvent", eventToken);

                }

            }
            catch (System.Exception e)
            {
                Utilwl3d.log(4, "JavaNativeInterface.sendAdjustEvent: error=" + e.ToString());
            }
        }

    }

}
