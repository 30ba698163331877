/*
 * Loads the application configuration lazily from an XML table file in the run directory and keeps
 * it in a static field. The Instance getter calls the parameterless Read on first access. That
 * Read prefers the file in the run directory and otherwise falls back to the one under its etc
 * folder.
 */
using System;
using System.IO;
using CoreSYS;
using LanriNex;

namespace App.Config
{
  [Serializable]
  public class AppConfig : XmlBase
  {
    public CurConfig CurrentConfig;


    static public bool IsLoaded = false;
    static public ConfigHolder Cache = new ConfigHolder();
    public static AppConfig conf_;
    static public AppConfig Instance
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        // If the reader's result is not an AppConfig, the "as" cast leaves conf_ null, so every
        // later access reads the file again.
        if (conf_ == null) Read();
        return conf_;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { conf_ = value; }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void Read()
    {
      String file = OSEnvironment.RunPath_Dir() + "//Config.XmlTable";
      if (File.Exists(file))
      {
        // The lambda passed here builds an empty AppConfig through the parameterless constructor.
        conf_ = Read(file, XmlIO<AppConfig>.GetType(), new VoidFun(() => { return new AppConfig(); })) as AppConfig;
        return;
      }
      // This runs only when the run-directory file is absent; this path goes through Read(String),
      // which makes no existence check of its own.
      Read(OSEnvironment.RunPath_Dir() + "//etc//Config.XmlTable");
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void Read(String file)
    {
      conf_ = Read(file, XmlIO<AppConfig>.GetType(), new VoidFun(() => { return new AppConfig(); })) as AppConfig;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public AppConfig()
    {
    }
  }
}
