/*
 * Resolves parts from a MEF CompositionContainer by calling its generic GetExportedValue method
 * through reflection, using either the overload with no arguments or the one that takes a contract
 * name. Both public Get methods go through Create. Any exception from the lookup is logged and
 * turned into a null result rather than rethrown.
 */
using System;
using System.Reflection;
using System.Windows;
using Lorsalix.App.Common.Loggers;

namespace Lorsalix.App.Common
{
    public class ObjectComposer : IObjectComposer
    {
        private readonly System.ComponentModel.Composition.Hosting.CompositionContainer _Container;

        public static IObjectComposer DefaultInstance { get; set; }

        public ObjectComposer(System.ComponentModel.Composition.Hosting.CompositionContainer container)
        {
            _Container = container;
        }
        
        public T Get<T>() where T : class
        {
            // The as-cast gives null when Create fails, so callers must handle a null part.
            return Create(typeof(T)) as T;
        }

        public T Get<T>(string contractName) where T : class
        {
            return Create(typeof(T), contractName) as T;
        }

        /// <summary>
        /// A null or empty contract name selects the parameterless GetExportedValue; otherwise the
        /// string overload is closed over partType and invoked with the name. Container exceptions,
        /// such as when no single export matches, arrive wrapped by Invoke and are caught here.
        /// </summary>
        private object Create(Type partType, string contractName = "")
        {
            object instance = null;
            
            try
            {
                object[] args;
                MethodInfo methodInfo;

                var type = typeof (System.ComponentModel.Composition.Hosting.CompositionContainer);

                if (string.IsNullOrEmpty(contractName))
                {
                    args = null;
                    methodInfo = type.GetMethod("GetExportedValue", Type.EmptyTypes);
                }
                else
                {
                    args = new object[] {contractName};
                    methodInfo = type.GetMethod("GetExportedValue", new []{typeof (string)});
                }

                if (methodInfo != null)
                {
                    var method = methodInfo.MakeGenericMethod(partType);
                    instance = method.Invoke(_Container, args);
                }
            }
            catch (Exception ex)
            {
                AppLoggerService.DefaultService.Error("Error on ViewModelFactory.Create()", ex);
            }

            return instance;
        }
    }
}
