using System.Linq;
using System.Collections.Generic;

namespace Lorsalix.App.Data.FactorySettings
{
    /// <summary>
    /// Provides service to generate instance of <see cref="IFactorySettingsItem"/> base on the blueprint
    /// </summary>
    public class FactorySettingsProductionService
        : IFactorySettingsProductionService
    {
        /// <summary>
        /// The service blueprints
        /// </summary>
        private readonly IList<IFactorySettingsBlueprint> _Blueprints;
        private static FactorySettingsProductionService _defaultService;

        public static FactorySettingsProductionService DefaultService
        {
            get
            {
                if (_defaultService == null)
                {
                    _defaultService = new FactorySettingsProductionService();
                }
                return _defaultService;
            }
            set { _defaultService = value; }
        }

        /// <summary>
        /// Initialises a new instance of <see cref="FactorySettingsProductionService"/>
        /// </summary>
        public FactorySettingsProductionService()
        {
            this._Blueprints = new List<IFactorySettingsBlueprint>();
        }
        
        /// <summary>
        /// Registers a new blueprint instance for a device type with its firmware number
        /// </summary>
        public void RegisterBlueprint(IFactorySettingsBlueprint blueprint)
        {
            this._Blueprints.Add(blueprint);
        }

        /// <summary>
        /// Unregisters a blueprint from this service. Returns true on success or false if the blueprint is not found
        /// </summary>
        public bool UnregisterBlueprint(string type, int gtin, string firmwareNo, bool isFirmwareStrict)
        {
            var blueprint = GetBlueprint(type, gtin, firmwareNo, isFirmwareStrict);
            if (blueprint != null)
            {
                this._Blueprints.Remove(blueprint);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Generate a new instance of factory setting for the specified device type and firmware number
        /// </summary>
        public IFactorySettingsItem Create(string type, int gtin, string firmwareNo, bool isFirmwareStrict)
        {
            var blueprint = GetBlueprint(type, gtin, firmwareNo, isFirmwareStrict);
            if (blueprint != null)
            {
                return blueprint.CreateNew();
            }
            return null;
        }

        /// <summary>
        /// Returns the appropriate blueprint copy based on the specified parameters
        /// </summary>
        protected IFactorySettingsBlueprint GetBlueprint(string type, int gtin, string firmwareNo, bool isFirmwareStrict)
        {
            var blueprintOptions = _Blueprints.Where(blueprint => blueprint.DeviceType == type && blueprint.gtin == gtin).ToList();
            if (blueprintOptions.Any())
            {
                var compatibleBlueprints = blueprintOptions.Where(blueprint => blueprint.IsCompatible(firmwareNo)).ToList();

                if (compatibleBlueprints.Any())
                {
                    return compatibleBlueprints.First();
                }

                if(!isFirmwareStrict)
                {                    
                    return blueprintOptions.OrderBy(bprint => bprint.BlueprintVersion).Last();
                }
            }

            return null;
        }
    }
}
