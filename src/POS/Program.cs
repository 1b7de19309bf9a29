/*
 * Loads connection and user settings from the executable's config file into SysVar and writes
 * seven lookup tables as schema-bearing XML files under the data folder. It then runs the form
 * whose class name is the first command-line argument.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Windows.Forms;
using POS.Class;

namespace POS
{
    /// <summary>
    /// 启动：读 POS.exe.config，设 SysVar，写 frmCheckPre 用的基础资料文件，打开命令行所指的窗体（默认 frmCheckInputList）。
    /// </summary>
    public static class Program
    {
        public static string sAutoRefresh = "1";

        [STAThread]
        static void Main(string[] args)
        {
            Init();
            Application.Run(CreateScreen(args.Length > 0 ? args[0] : "frmCheckInputList"));
        }

        public static void Init()
        {
            string sExe = typeof(Program).Assembly.Location;
            // Every key read below must exist, because the indexer gives null for a missing key
            // and reading .Value on it then throws NullReferenceException. VersionFlag and
            // Multi_Lan must also parse as integers.
            KeyValueConfigurationCollection cfg = ConfigurationManager.OpenExeConfiguration(sExe).AppSettings.Settings;
            SysVar.sCon = cfg["ConnectionString"].Value;
            SysVar.sShopID = cfg["ShopID"].Value;
            SysVar.sUID = cfg["UID"].Value;
            SysVar.sUName = cfg["UName"].Value;
            SysVar.sPath = Path.Combine(Path.GetDirectoryName(sExe), cfg["DataPath"].Value);
            SysVar.iVersionFlag = Convert.ToInt32(cfg["VersionFlag"].Value);
            SysVar.iMulti_Lan = Convert.ToInt32(cfg["Multi_Lan"].Value);
            sAutoRefresh = cfg["AutoRefresh"].Value;
            Directory.CreateDirectory(SysVar.sPath);
            Base b = new Base();
            foreach (string sTable in new string[] { "t_Style", "t_Brand", "t_TypeParent", "t_TypeGroup", "t_Color", "t_Type", "t_Shop" })
                b.GetDs("select * from " + sTable).WriteXml(new Uri(SysVar.sPath + "\\" + sTable + ".xml").LocalPath, XmlWriteMode.WriteSchema); // 同 ReadXml 按 URI 解析的文件名
        }

        public static Form CreateScreen(string sName)
        {
            // The name is prefixed with "POS." and looked up in this assembly. An unknown name
            // throws TypeLoadException, and the class needs a public parameterless constructor.
            return (Form)Activator.CreateInstance(typeof(Program).Assembly.GetType("POS." + sName, true));
        }
    }
}
