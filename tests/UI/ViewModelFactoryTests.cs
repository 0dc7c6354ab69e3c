/*
 * Checks BaseViewModelFactory through a subclass that records the view model passed to ApplyRule.
 * Get composes the view model from the container, binds it to a view whose DataContext is that
 * view model, and applies the rule. With an empty container it logs one exception and returns
 * null. The last test checks AppDelegateCommand's parameter and its CanExecute predicate.
 */
using System.ComponentModel.Composition.Hosting;
using Lorsalix.App.Common.Loggers;
using Lorsalix.App.UI.WPF.Common;
using Lorsalix.App.UI.WPF.ViewModels;
using Xunit;

namespace Lorsalix.App.Tests.UI
{
    [Collection("Static state")]
    public class ViewModelFactoryTests
    {
        class Factory : BaseViewModelFactory
        {
            public IAppDataModel Ruled;
            public Factory(CompositionContainer container) : base(container) { }
            protected override void ApplyRule(IAppDataModel viewModel) => Ruled = viewModel;
        }

        [Fact]
        public void Get_GivesTheComposedViewModelBoundToItsView()
        {
            // The catalog holds only the view model and PromptView, so the view the factory binds
            // can only be a PromptView.
            using (var container = new CompositionContainer(new TypeCatalog(typeof(UserPromptViewModel), typeof(PromptView))))
            {
                var factory = new Factory(container);
                var vm = factory.Get<UserPromptViewModel>();

                var view = Assert.IsType<PromptView>(((IAppViewModel)vm).View);
                Assert.Same(vm, view.DataContext);
                Assert.Same(vm, factory.Ruled);
            }
        }

        [Fact]
        public void Get_LogsAndGivesNullWhenTheViewModelCannotBeComposed()
        {
            var log = new ErrorLog();
            AppLoggerService.Initialise(log);
            try
            {
                // An empty container has no export for the view model, so composition fails and
                // the error goes to the static logger.
                using (var container = new CompositionContainer())
                    Assert.Null(new Factory(container).Get<UserPromptViewModel>());
            }
            finally { AppLoggerService.Initialise(null); }
            Assert.Single(log.Exceptions);
        }

        [Fact]
        public void AppDelegateCommand_ExecutesWithItsParameterAndAsksCanExecute()
        {
            object got = null;
            var command = new AppDelegateCommand(p => got = p, p => p != null);

            // The predicate p != null makes CanExecute false for null; 7 passes it and reaches the
            // action unchanged.
            Assert.False(command.CanExecute(null));
            command.Execute(7);
            Assert.Equal(7, got);
        }
    }
}
