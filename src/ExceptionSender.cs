/*
 * Builds a form of account and device details (label, account number, processor, graphics, memory,
 * OS, screen size and UTC time) and posts it to a given URL. The post runs in a coroutine on the
 * app object, so the caller does not wait for the reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class ExceptionSender
    {
        public ExceptionSender ()
        {
        }

        public void SendExceptionLog(string exception,string trace, PrivotiaApplicationBase app,string logUrl)
        {
            WWWForm form = new WWWForm();
            form.AddField("Label",app.Model.Connection.LabelName);
            form.AddField("AccountNumber",app.Model.CustomerSpecificData.id.ToString());
            form.AddField("Processor",SystemInfo.processorType);
            form.AddField("Graphics",SystemInfo.graphicsDeviceName);
            form.AddField("Graphics Memory",SystemInfo.graphicsMemorySize.ToString());
            form.AddField("OS",SystemInfo.operatingSystem);
            form.AddField("System Memory",SystemInfo.systemMemorySize.ToString());
            // Screen size is sent as width/height, e.g. 1080 by 1920 gives "1080/1920".
            form.AddField("Resolution",Screen.width + "/" + Screen.height);
            form.AddField("DateTime",DateTime.UtcNow.ToString());

            app.StartCoroutine(Send(logUrl,form));
        }
        private IEnumerator Send(string logUrl,WWWForm form)
        {
            WWW www = new WWW(logUrl,form);
            // Yields until the request finishes; either outcome is then written to the error log.
            yield return www;
            if(!string.IsNullOrEmpty(www.error))
            {
                GameLogger.ErrorLog(www.error);
            }
            else
            {
                GameLogger.ErrorLog("Finished www post");
            }
        }
    }
}
