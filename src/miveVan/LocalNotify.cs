/*
 * Keeps a list of alarm records, each a string dictionary with id, category, sec and text keys,
 * together with the time it was stored, and hands them to the native Android layer through
 * JavaNativeInterface. setLocalNotifyData must run first; until then clearAll does nothing and
 * setLocalNotifyAll returns 0. Both loops subtract the whole seconds elapsed since storing from
 * each record's sec, and skip records left with less than one second.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using wrap;
using belmelin;

namespace miveVan {
    // ローカル通知(アラート)の設定を扱う
    public static class LocalNotify {

        // 前回のローカル通知データを登録した時刻
        private static long m_updateTime;

        // 登録されたローカル通知データ
        // list形式内部に、1つの通知に必要また情報を辞書形式で格納する
        static private List<Dictionary<string, string>> m_appAlarmDataArray = null;

        // ローカル通知のcategoryIdを取得
        public static int getAwakeCategoryId(){
            int categoryId = 0;
            categoryId = JavaNativeInterface.getAwakeCategoryId();
            return categoryId;
        }

        // 今ある全部のローカル通知を削除
        public static void clearAll(){
            // 例外発生させない
            if(m_appAlarmDataArray == null){
                return;
            }

            // A missing key or a value that fails to parse throws, which ends the loop, so later
            // records are not cleared; the error is logged at level 4.
            try{
                // アラーム内部のDictionaryクラスに追加されたkeyをもとに情報取得
                foreach (Dictionary<string,string> alarmData in m_appAlarmDataArray){
                    int localNotifyId = Integer.parseInt(new wrap.String(alarmData["id"]));
                    int category = Integer.parseInt(new wrap.String(alarmData["category"]));
                    // The cast applies before the division, so whole seconds are subtracted: sec
                    // "600" stored 125000 ms ago gives 600 - 125 = 475.
                    int sec = Integer.parseInt(new wrap.String(alarmData["sec"])) - (int)(JavaSystem.currentTimeMillisStatic() - m_updateTime)/1000;
                    string text = alarmData["text"];

                    // A record whose delay has already run out is treated as fired and is not sent
                    // a clear call.
                    if (sec < 1) {
                        continue;
                    }
                    Utilwl3d.log(2, "clear alarm id:" + localNotifyId);
                    JavaNativeInterface.clearLocalNotify(localNotifyId);
                }
            } catch (Exception e) {
                Utilwl3d.log(4, "[ERROR] clearLocalNotify():" + e);
            }
        }

        // Androidのローカル通知を設定
        public static bool setLocalNotify(int id, int cat, int sec, string text){
            bool isSuccess = false;
            isSuccess = JavaNativeInterface.setLocalNotify(id, cat, sec, new wrap.String(text));
            return isSuccess;
        }

        // ローカル通知の数を取得
        public static int getCount(){
            int count = -1;
            count = JavaNativeInterface.getCountOfLocalNotify();
            return count;
        }

        // ローカル通知情報を記録
        public static void setLocalNotifyData(List<Dictionary<string, string>> data){
            m_appAlarmDataArray = data;
            m_updateTime = JavaSystem.currentTimeMillisStatic();
        }

        // ローカル通知情報設定
        public static int setLocalNotifyAll(){
            if (m_appAlarmDataArray==null) {
                // サーバから通知データを取得していない時はまだ呼び出せないでリターン
                return 0;
            }

            int setedCount = 0;

            // As in clearAll, one bad record stops the loop, and the count returned covers only
            // the records registered before it.
            try {
                foreach (Dictionary<string,string> alarmData in m_appAlarmDataArray){
                    int localNotifyId = Integer.parseInt( new wrap.String(alarmData["id"]) );
                    int category = Integer.parseInt( new wrap.String(alarmData["category"]) );
                    // Registering with the remaining delay rather than the stored one keeps the
                    // alarm at the same moment it had when the data was stored.
                    int sec = Integer.parseInt( new wrap.String(alarmData["sec"]) ) - (int)(JavaSystem.currentTimeMillisStatic() - m_updateTime)/1000;
                    string text = alarmData["text"];

                    Utilwl3d.log(2, "alarm id:" + localNotifyId + " cat:" + category + " sec:" + sec + " [" + text + "]");

                    if (sec < 1) {
                        continue;
                    }
                    // Only records the native call reports as set are counted, so a rejected alarm
                    // lowers the return value without stopping the loop.
                    if (true == setLocalNotify(localNotifyId, category, sec, text)) {
                        ++setedCount;
                    }
                }
            } catch (Exception e) {
                Utilwl3d.log(4, "[ERROR] setLocalNotifyAll():" + e);
            }

            Utilwl3d.log(2, "setLocalNotify():end (count=" + setedCount + ")");

            return setedCount;
        }
    }
}
