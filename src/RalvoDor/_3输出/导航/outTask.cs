/*
 * Holds serializable output options and a list of TaskDat entries, loaded from XML by passing
 * XmlIO<outTask> and an outTask factory to XmlBase.Read.
 */
using System;
using CoreSYS;
using System.Collections.Generic;


namespace RalvoDor._3输出.导航
{
    [Serializable]
    public class outTask : CoreSYS.XmlBase
    {
        public bool 输出结束是否删除;
        public string tel = string.Empty;
        public string bsm = string.Empty;
        public string yzText = string.Empty;
        public string dataPath = string.Empty;
        public bool isOutPDF = false;
        public bool isOutJPG = false;
        public int jpgWidth = 3306;

        public List<TaskDat> tasks = new List<TaskDat>();
        /// <summary>
        /// Hides the base Read so callers get an outTask directly; the as cast yields null if the
        /// base call returns any other type.
        /// </summary>
        new public static outTask Read(string file)
        {
            return XmlBase.Read(file, typeof(CoreSYS.XmlIO<outTask>), () => new outTask()) as outTask;
        }
    }
}
