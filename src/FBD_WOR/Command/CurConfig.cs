using System;

namespace App.Config
{
  // AppConfig 里的当前配置
  [Serializable]
  public class CurConfig
  {
  }

  // AppConfig 的缓存
  public class ConfigHolder
  {
  }
}
