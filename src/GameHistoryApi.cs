/*
 * Fetches an asset's past rates over HTTP and hands them to the asset. GetHistory starts a
 * coroutine on the app object that posts a form naming the AssetLog module, the view command, API
 * credentials from ServerSettings, the asset's integer id and a start time. The XML reply is
 * turned into graph points by DoXml and passed to the asset's ApplyHistory.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GameHistoryApi
    {
        PrivotiaApplicationBase mGame;
        public GameHistoryApi(PrivotiaApplicationBase game)
        {
            mGame = game;
        }
       
        static readonly DateTime Epoch = new DateTime(1970, 1, 1,0,0,0,DateTimeKind.Utc);

        static long ConvertToTimestamp(DateTime value)
        {
            // calculating the time difference between the given time and Jan 1 1970
            TimeSpan elapsedTime = value - Epoch;

            // reducing the time value to whole seconds
            return (long)elapsedTime.TotalSeconds;
        }

        /// <summary>
        /// Reads the first AssetLog element and makes a point from every child whose name starts
        /// with "data", taking rate as an invariant decimal and lastUpdated as a UTC time in
        /// yyyy-MM-dd HH:mm:ss. Any exception is logged and the points parsed up to then are
        /// returned, so a reply without an AssetLog element yields an empty list.
        /// </summary>
        private List<GraphPoint> DoXml(string xml)
        {
            List<GraphPoint> graphPoints = new List<GraphPoint>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode list = doc.GetElementsByTagName("AssetLog") [0] ;
                GameLogger.DebugLog(xml);
                foreach(XmlNode node in list.ChildNodes)
                {
                    GameLogger.DebugLog(node.LocalName);
                    if(node.LocalName.StartsWith("data"))
                    {
                        // A data node lacking rate or lastUpdated is still added, with those
                        // members left as the new point held them.
                        GraphPoint point = new GraphPoint();
                        foreach(XmlNode child in node.ChildNodes)
                        {
                            if(child.LocalName == "rate")
                                point.Rate = decimal.Parse(child.InnerText, CultureInfo.InvariantCulture);
                            if(child.LocalName == "lastUpdated")
                                point.Time = DateTime.SpecifyKind(DateTime.ParseExact(child.InnerText,"yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture),DateTimeKind.Utc);
                        }
                        GameLogger.DebugLog("add");
                        graphPoints.Add(point);
                    }
                }
            }
            catch(Exception e)
            {
                GameLogger.DebugLog("------> add exception <-----");
                GameLogger.DebugLog(e.StackTrace);
                GameLogger.DebugLog(e.Message);
            }
            return graphPoints;
        }

        public void GetHistory(DateTime time,GameAssetData asset)
        {
            mGame.StartCoroutine(getHistory(time, asset.AssetIntId, asset));
        }


        private IEnumerator getHistory(DateTime time,int assetId, GameAssetData asset)
        {
            WWWForm form = new WWWForm();
            Debug.Log("start");
            Hashtable headers = new Hashtable();
            headers.Add("User-Agent", "PrivoTia Platform (Android;) AppleWebKit/536.26 (KHTML, like Gecko)");

            form.AddField("MODULE", "AssetLog");
            form.AddField("COMMAND", "view");
            form.AddField("api_username", ServerSettings.PriceHistoryUser);
            form.AddField("api_password", ServerSettings.PriceHistoryPassword);
            form.AddField("FILTER[assetId]",assetId.ToString());
            // The filter time is formatted invariantly, as the reply is parsed.
            form.AddField("FILTER[lastUpdated]",time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            GameLogger.DebugLog("historical asset",time.ToString("yyyy-MM-dd HH:mm:ss"));
            WWW www = new WWW(ServerSettings.PriceHistoryUrl, form);

            yield return www;
            // On a request error the asset still gets an empty list, so ApplyHistory runs anyway
            // and, for a streaming asset, live points start to flow.
            if(www.error == null)
            {
                // A null asset discards the reply.
                if(asset != null)
                    asset.ApplyHistory(DoXml(www.text));
            }
            else if (asset!=null)
            {
                 asset.ApplyHistory(new List<GraphPoint>());
            }
        }
    }
}
