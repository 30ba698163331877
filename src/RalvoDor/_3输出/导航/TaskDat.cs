/*
 * Serializable record of a task's string settings, with no behavior.
 */
using System;
using System.Collections.Generic;

namespace RalvoDor._3输出.导航
{
    [System.Serializable]
    public class TaskDat
    {
        public string projectFile;
        /// <summary>
        /// Starts empty, not null, so entries can be added at once.
        /// </summary>
        public List<string> templateFile = new List<string>();
        public string datFile;
        public string saveDir;
    }
}
