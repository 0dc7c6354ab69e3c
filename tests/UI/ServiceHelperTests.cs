/*
 * Checks that the three service helpers take their default services from a MEF container and that
 * the prompt service picks up the window passed to Initialise. A string question through the
 * message helper reaches the exported PromptView, which answers "4" and records its owner. Finally
 * every helper is pointed at a container exporting null for each service, so later tests see no
 * leftover defaults, and the real container is disposed.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Lorsalix.App.UI.Common;
using Lorsalix.App.UI.Helper;
using Lorsalix.App.UI.WinForms.Service;
using Lorsalix.App.UI.WPF.Helper;
using Lorsalix.App.UI.WPF.Service;
using Lorsalix.App.UI.WPF.ViewModels;
using Lorsalix.App.UI.WPF.Views;
using Xunit;

namespace Lorsalix.App.Tests.UI
{
    [Collection("Static state")]
    public class ServiceHelperTests
    {
        [Fact]
        public void Initialise_HandsOutTheComposedServicesWithTheMainWindow()
        {
            Assert.True(CompositionHelper.InitialiseContainer(new[] { typeof(PromptView) }, out var container));
            // Mono cannot read Lorsalix.App's whole catalog (its drag and drop types need
            // PresentationCore), so its services join by type.
            ((AggregateCatalog)container.Catalog).Catalogs.Add(new TypeCatalog(typeof(MessageService),
                typeof(PromptMessageService), typeof(UserPromptViewModel), typeof(FileSelectionService)));
            var window = new object();
            try
            {
                MessageServiceHelper.Initialise(window, container);
                PromptMessageServiceHelper.Initialise(window, container);
                FileSelectionServiceHelper.Initialise(container);

                Assert.IsType<FileSelectionService>(FileSelectionServiceHelper.DefaultService);
                Assert.Same(window, PromptMessageServiceHelper.DefaultService.MainWindow);
                // The test relies on this exported view being the one the prompt shows, so setting
                // User here answers the next prompt and lets Owner be checked.
                var view = (PromptView)container.GetExportedValue<IUserPromptView>();
                view.User = vm => { vm.Answer = "4"; vm.OKCommand.Execute(null); };
                Assert.Equal("4", MessageServiceHelper.DefaultService.ShowStringQuestion("How many?"));
                Assert.Same(window, view.Owner);
            }
            finally
            {
                // The batch exports null for each interface, so each helper's Initialise finds an
                // export and its default becomes null.
                var none = new CompositionContainer();
                var batch = new CompositionBatch();
                batch.AddExportedValue<IMessageService>(null);
                batch.AddExportedValue<IPromptMessageService>(null);
                batch.AddExportedValue<IFileSelectionService>(null);
                none.Compose(batch);
                MessageServiceHelper.Initialise(null, none);
                PromptMessageServiceHelper.Initialise(null, none);
                FileSelectionServiceHelper.Initialise(none);
                container.Dispose();
            }
        }
    }
}
