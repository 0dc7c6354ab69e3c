/*
 * Resolves a model type from a MEF container through reflection, lets a subclass adjust it in
 * ApplyRule, and returns it. Any failure is logged and gives null.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using Lorsalix.App.Common.Loggers;

namespace Lorsalix.App.UI.WPF.Common
{
    public abstract class BaseViewModelFactory
    {
        private readonly CompositionContainer _Container;

        protected BaseViewModelFactory(CompositionContainer container) 
        {
            _Container = container;
        }
        
        public T Get<T>() where T : class, IAppDataModel
        {
            Type viewModelType = typeof(T);

            IAppDataModel viewModel = Create(viewModelType);

            return viewModel as T;
        }

        private IAppDataModel Create(Type viewModelType)
        {
            IAppDataModel viewModel = null;

            try
            {
                // The parameterless generic GetExportedValue is found by reflection and closed
                // over the runtime type, since Create receives a Type rather than a type
                // parameter.
                MethodInfo getService = typeof(CompositionContainer).GetMethod("GetExportedValue", Type.EmptyTypes);
                MethodInfo genericService = getService.MakeGenericMethod(viewModelType);
                viewModel = genericService.Invoke(_Container, null) as IAppDataModel;

                ApplyRule(viewModel);
            }
            catch (Exception ex)
            {
                AppLoggerService.DefaultService.Error("Error on ViewModelFactory.Create()", ex);
            }

            return viewModel;
        }

        /// <summary>
        /// Does nothing by default; an override may receive null when the export is not an
        /// IAppDataModel, and any exception it throws is logged and yields null.
        /// </summary>
        protected virtual void ApplyRule(IAppDataModel viewModel){            
        }
    }
}
