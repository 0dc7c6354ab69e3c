/*
 * Reads and writes appSettings entries in the running executable's config file. Typed reads
 * convert with Convert.ChangeType and give null when a value is missing, empty or cannot be
 * converted. Writes open the exe config, add or update the key, save, then refresh the section so
 * later reads see the change. The store methods report any failure as false instead of throwing.
 */
using System;
using System.Configuration;

namespace Lorsalix.App.Common.Configurations
{
  public class BaseConfigurationManager : IConfigurationManager
  {
    public const string SectionAppSetting = "appSettings";
    public string GetValueFromConfiguration(string key)
    {
      string returnValue = null;
      if (ConfigurationManager.AppSettings[key] != null)
      {
        returnValue = ConfigurationManager.AppSettings[key];
      }

      return returnValue;
    }

    public T? GetValueFromConfiguration<T>(string key) where T : struct
    {
      T? returnValue = null;
      if (ConfigurationManager.AppSettings[key] != null)
      {
        string value = ConfigurationManager.AppSettings[key];
        // Example: "42" read as int gives 42, and "abc" gives null.
        returnValue = SafeConvert<T>(value);
      }

      return returnValue;
    }

    public bool StoreValueToConfiguration(string key, string value)
    {
      try
      {
        UpdateConfig(key, value);
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    public bool StoreValueToConfiguration<T>(string key, T? value) where T : struct
    {
      try
      {
        if (!value.HasValue)
        {
          // A null value is written as an empty string, which a typed read turns back into null.
          UpdateConfig(key, string.Empty);
        }
        else
        {
          UpdateConfig(key, Convert.ToString(value));
        }

        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    private void UpdateConfig(string configName, string newValue)
    {
      var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

      // A key that is not present yet is added, so storing never requires the entry to exist
      // beforehand.
      if (config.AppSettings.Settings[configName] == null)
      {
        config.AppSettings.Settings.Add(configName, newValue);
      }
      else
      {
        config.AppSettings.Settings[configName].Value = newValue;
      }
      config.Save(ConfigurationSaveMode.Modified, false);

      // Without this refresh, ConfigurationManager keeps serving its cached section and reads
      // would return the old value.
      Reload(SectionAppSetting);
    }
    private T? SafeConvert<T>(string s) where T : struct
    {
      if (!string.IsNullOrEmpty(s))
      {
        try
        {
          return (T)Convert.ChangeType(s, typeof(T));
        }
        catch (Exception)
        {
          return new T?();
        }
      }
      return new T?();
    }

    public void Reload(string configurationSectionName)
    {
      if (!string.IsNullOrEmpty(configurationSectionName))
      {
        ConfigurationManager.RefreshSection(configurationSectionName);
      }
    }
  }
}
