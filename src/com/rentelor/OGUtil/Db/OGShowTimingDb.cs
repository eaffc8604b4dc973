/*
 * Stores, per string identifier, when something was last shown and how many times, as a model
 * loaded and saved through OGDatastore. The private Db property loads the model once into a static
 * field and brings its stored schema version up to the code's version before handing it out.
 * GetData and SaveData both go through it and save the whole model to disk after every change.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace com.rentelor.OGUtil.Db
{
    public class OGShowTimingDb
    {
        private static OGShowTimingDb s_db = null;

        /// <summary>
        /// XML serialization skips this field, so it always holds the code's value, while
        /// dbSchemaVersion holds the saved one.
        /// </summary>
        [XmlIgnoreAttribute]
        public int AppDbSchemaVersion = 1;   // if changed, when player run game with this new version, the data will be re-init
        // IMPORTANT: When there is change in data struct, kindly adjust this accordingly

        public int dbSchemaVersion;

        public List<ShowTimingData> dataList = new List<ShowTimingData>();

        private static OGShowTimingDb Db
        {
            get
            {
                if (s_db == null) s_db = Singleton<OGDatastore>.Instance.GetModel<OGShowTimingDb>();

                // Each pass raises the stored version by one and saves it. A fresh model at
                // version 0 hits the empty case 0, becomes 1 and is saved, and the loop then ends.
                while (s_db.dbSchemaVersion < s_db.AppDbSchemaVersion)
                {
                    switch(s_db.dbSchemaVersion)
                    {
                        case 0: //init
                        break;
                        default:
                        {
                            s_db.dbSchemaVersion = s_db.AppDbSchemaVersion;
                        }
                        break;
                    }

                    s_db.dbSchemaVersion++;
                    Singleton<OGDatastore>.Instance.SaveModelToDisk<OGShowTimingDb>();
                }

                return s_db;
            }
        }
            
        #region method

        /// <summary>
        /// Linear search that returns the first entry with this identifier. When none exists, it
        /// adds and saves a new entry with zero time and count. The caller gets the stored object
        /// itself, so its changes are written only at a later save.
        /// </summary>
        public static ShowTimingData GetData(string identifier)
        {
            ShowTimingData showTimingData = null;
            foreach(ShowTimingData td in Db.dataList)
            {
                if(td.identifier == identifier)
                {
                    showTimingData = td;
                    break;
                }
            }

            if(showTimingData == null)
            {
                showTimingData = new ShowTimingData();
                showTimingData.identifier = identifier;
                Db.dataList.Add(showTimingData);
                Singleton<OGDatastore>.Instance.SaveModelToDisk<OGShowTimingDb>();
            }

            return showTimingData;
        }

        /// <summary>
        /// Each call overwrites the time and adds one to the count. A new identifier ends with
        /// showCount 1, after two saves: one inside GetData and one here.
        /// </summary>
        public static void SaveData(string identifier, int lastShowTime)
        {
            ShowTimingData td = OGShowTimingDb.GetData(identifier);
            td.lastShowTime = lastShowTime;
            td.showCount++;

            Singleton<OGDatastore>.Instance.SaveModelToDisk<OGShowTimingDb>();
        }
        #endregion
    }
    
    
    public class ShowTimingData
    {
        public string identifier = String.Empty;
        public int lastShowTime = 0;
        public int showCount = 0;
    }
}
