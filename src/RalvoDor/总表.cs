/*
 * Holds eight field tables, each named from the string table when the object is built, and loads
 * them from a save file with fallbacks. 读取记忆 first reads the save file; if that fails or lacks 宗地
 * or 自然幢, it tries a default file and saves it, and as a last resort builds default versions of
 * those two tables.
 */
using System;

namespace RalvoDor
{
    public partial class 总表 : 记忆支持
    {
        public 字段表 宗地;

        public 字段表 自然幢;

        public 字段表 户信息;

        public 字段表 界址线;

        public 字段表 界址点;

        public 字段表 逻辑幢;

        public 字段表 层信息;

        public 字段表 家庭成员;

        public void initName()
        {
            自然幢.名称 = StringTable.StringTable.GetStringByToken(574);
            户信息.名称 = StringTable.StringTable.GetStringByToken(518);
            界址线.名称 = StringTable.StringTable.GetStringByToken(686);
            界址点.名称 = StringTable.StringTable.GetStringByToken(742);
            宗地.名称 = StringTable.StringTable.GetStringByToken(464);
            逻辑幢.名称 = StringTable.StringTable.GetStringByToken(630);
            层信息.名称 = StringTable.StringTable.GetStringByToken(37234);
            家庭成员.名称 = StringTable.StringTable.GetStringByToken(37244);
        }

        /// <summary>
        /// Returns true without checking anything.
        /// </summary>
        public bool Compile()
        {
            return true;
        }

        /// <summary>
        /// The constructor first creates and names fresh tables, and the initializer then replaces
        /// all eight with copies of this instance's tables.
        /// </summary>
        public 总表 Copy()
        {
            return new 总表
            {
                宗地 = 宗地.Copy(),
                自然幢 = 自然幢.Copy(),
                户信息 = 户信息.Copy(),
                界址线 = 界址线.Copy(),
                界址点 = 界址点.Copy(),
                逻辑幢 = 逻辑幢.Copy(),
                层信息 = 层信息.Copy(),
                家庭成员 = 家庭成员.Copy()
            };
        }

        /// <summary>
        /// Fills this instance from obj, not the other way round, replacing every table with a
        /// copy; 保存路径 is left unchanged.
        /// </summary>
        public void CopyTo(总表 obj)
        {
            宗地 = obj.宗地.Copy();
            自然幢 = obj.自然幢.Copy();
            户信息 = obj.户信息.Copy();
            界址线 = obj.界址线.Copy();
            界址点 = obj.界址点.Copy();
            逻辑幢 = obj.逻辑幢.Copy();
            层信息 = obj.层信息.Copy();
            家庭成员 = obj.家庭成员.Copy();
        }

        public static 总表 读取记忆()
        {
            string savePath = AppHost.PluginPaths.插件目录 + StringTable.StringTable.GetStringByToken(37256);
            总表 result = 序列化支持.读<总表>(savePath);
            if (result == null || result.宗地 == null || result.自然幢 == null)
            {
                string defaultPath = AppHost.PluginPaths.插件目录 + StringTable.StringTable.GetStringByToken(142);
                // Any exception from reading or saving the default file is swallowed, and the
                // check below catches a result that is still null or incomplete.
                try
                {
                    result = FileHelper.wjddx文件到对象<总表>(defaultPath);
                    result.保存(savePath);
                }
                catch (Exception)
                {
                }
                if (result == null || result.宗地 == null || result.自然幢 == null)
                {
                    // Re-reading the save file keeps whatever other tables it holds, and only 宗地
                    // and 自然幢 are replaced with defaults.
                    result = 序列化支持.读<总表>(savePath) ?? new 总表();
                    result.宗地 = 字段表.CreateDef宗地();
                    result.自然幢 = 字段表.CreateDef自然幢();
                    result.保存(savePath);
                }
            }
            // 保存路径 is set on every path, including when the first read succeeded.
            result.保存路径 = savePath;
            return result;
        }

        public 总表()
        {
            宗地 = new 字段表();
            自然幢 = new 字段表();
            户信息 = new 字段表();
            界址线 = new 字段表();
            界址点 = new 字段表();
            逻辑幢 = new 字段表();
            层信息 = new 字段表();
            家庭成员 = new 字段表();
            initName();
        }
    }
}
