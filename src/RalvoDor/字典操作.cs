/*
 * Loads a 字典操作 from a file under the plugin directory and keeps a list of 字典 entries that can be
 * looked up by 名称. When the primary file yields nothing or an empty list, it reads a second file
 * instead and writes that result to the primary path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Timers;
using System.IO.Compression;
#pragma warning disable CS1591 // 缺少对公共可见类型或成员的 XML 注释
namespace RalvoDor
#pragma warning restore CS1591 // 缺少对公共可见类型或成员的 XML 注释
{
    /// <summary>
    /// 字典操作.
    /// </summary>
    public class 字典操作:记忆支持
    {
        /// <summary>
        /// 字典们.
        /// </summary>
        public List<字典> dats;
        public bool 表视图;
        /// <summary>
        /// 字段名称集合
        /// </summary>
        public List<string> 字段名称s { get {
            
            // Builds a new list on every read, one 名称 per entry in dats order, keeping duplicates.
            List<string> ls = new List<string>();
            foreach(var t in dats)
            {
                ls.Add(t.名称);
            }
            return ls;
            
            } }
        public 字典 GetObj(string name)
        {
            // Null, empty or whitespace-only names return null without scanning.
            if (name == null || name.Trim() == "")
            {
                return null;
            }

            // Linear scan with exact string comparison; the first entry wins when several share a
            // 名称.
            foreach (var 字典2 in dats)
            {
                if (字典2.名称 == name)
                {
                    return 字典2;
                }
            }

            return null;
        }

        /// <summary>
        /// 读取字典操作.
        /// </summary>
        /// <returns>字典操作.</returns>
        public static 字典操作 读取记忆()
        {
            var file = AppHost.PluginPaths.插件目录 + StringTable.StringTable.GetStringByToken(31840);
            字典操作 o = 序列化支持.读<字典操作>(file);
            // A null result, a null list and an empty list are all handled the same way, so an
            // empty saved list also triggers the fallback.
            if (o == null || o.dats == null || o.dats.Count == 0)
            {
                // Starts from an empty instance so that a non-null object is returned when the
                // second file is absent.
                o = new 字典操作();
                var oldFile = AppHost.PluginPaths.插件目录 + StringTable.StringTable.GetStringByToken(31864);
                if (File.Exists(oldFile))
                {
                    o = FileHelper.wjddx文件到对象<字典操作>(oldFile);
                    // Writes the object read from the second file to the primary path, so the next
                    // call finds it there.
                    o.保存(file);
                }
            }

            // Records the primary file path on whichever object is returned, including the
            // fallback ones.
            o.保存路径 = file;
            return o;

        }
        public 字典操作()
        {
            dats = new List<字典>();
        }
    }
}
