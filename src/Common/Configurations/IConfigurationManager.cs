using System;

namespace Lorsalix.App.Common.Configurations
{
    /// <summary>
    /// Interface for configuration management.
    /// </summary>
    public interface IConfigurationManager
    {
        /// <summary>
        /// Gets a configuration value for one item under appSetting only.
        /// </summary>
        /// <param name="key">Setting key</param>
        /// <returns>Value related to given key</returns>
        string GetValueFromConfiguration(string key);

        /// <summary>
        /// Gets a configuration value for one item under appSetting only.
        /// </summary>
        /// <typeparam name="T">Value Type</typeparam>
        /// <param name="key">Setting key</param>
        /// <returns> Value related to given key</returns>
        T? GetValueFromConfiguration<T>(string key) where T : struct;

        /// <summary>
        /// Stores a string value to configuration for a key and a specific section
        /// </summary>
        /// <param name="key">Value key</param>
        /// <param name="value">Value</param>
        /// <returns>True or False</returns>
        bool StoreValueToConfiguration(string key, string value);

        /// <summary>
        /// Stores a value to configuration for a key and a specific section
        /// </summary>
        /// <param name="key">Value key</param>
        /// <param name="value">Value</param>
        /// <typeparam name="T">value type</typeparam>
        /// <returns>True or False</returns>
        bool StoreValueToConfiguration<T>(string key, T? value) where T : struct;

        /// <summary>
        /// Reloads the specified configuration section from the file
        /// </summary>
        /// <param name="configurationSectionName">the configuration section name.</param>
        void Reload(string configurationSectionName);
    }
}
