using System.Configuration;

namespace AGRIGRID.Properties {
  /// <summary>
  /// User settings kept between runs (gridPath, libraryPath, firstRun), and the library, grid and
  /// payment calculation in use, which are never saved.
  /// </summary>
  public sealed class Settings : ApplicationSettingsBase {
    private static Settings defaultInstance = (Settings)Synchronized(new Settings());

    public static Settings Default {
      get { return defaultInstance; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string gridPath {
      get { return (string)this["gridPath"]; }
      set { this["gridPath"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string libraryPath {
      get { return (string)this["libraryPath"]; }
      set { this["libraryPath"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("True")]
    public bool firstRun {
      get { return (bool)this["firstRun"]; }
      set { this["firstRun"] = value; }
    }

    public Library currentLibrary { get; set; }

    public Grid currentGrid { get; set; }

    public PaymentCalculation currentCalculation { get; set; }
  }
}
