/*
 * Runs a callback on every ObjDat in a list and, if enabled, prints a formatted progress message
 * every step items plus one final message after the loop.
 */
using SkyGIS.Engine.CadDatOp;
using System.Collections.Generic;

namespace CadObjectBatches
{
    /// <summary>
    /// 批次操作扩展
    /// </summary>
    internal static partial class BatchExtensions
    {

        /// <summary>
        /// 批次操作
        /// </summary>
        /// <param name="list">要处理的对象列表</param>
        /// <param name="taskName">操作名称，用于进度提示</param>
        /// <param name="handler">对每个对象执行的操作</param>
        /// <param name="step">每处理多少个对象输出一次进度</param>
        /// <param name="showMessage">是否输出进度信息</param>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ForEachWithProgress(this List<ObjDat> list, string taskName, ObjDatHandler handler, int step = 100, bool showMessage = true)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Progress is printed before the item at index i is handled, so 250 items with
                // step 100 print at 100 and 200; a step of zero throws DivideByZeroException on
                // the first item.
                if ((i + 1) % step == 0)
                {
                    if (showMessage)
                    {
                        SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(30716), i + 1, list.Count, taskName));
                    }
                }
                // With a null handler no item is processed, but progress messages still print.
                handler?.Invoke(list[i]);
            }
            if (showMessage)
            {
                // Also runs for an empty list, passing list.Count for both numbers (0 and 0).
                SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(30746), list.Count, list.Count, taskName));
            }
        }
    }
}
