using System;

namespace App.Config
{
  // AppConfig 里的当前配置
  [Serializable]
  public class CurConfig
  {
    // 当前的注记样式（ZJDraw 画它们、点选它们）
    public System.Collections.Generic.List<ZJdat> ZJS = new System.Collections.Generic.List<ZJdat>();
  }

  // AppConfig 的缓存
  public class ConfigHolder
  {
  }
}
