/*
 * Checks PromptMessageService against PromptView, whose ShowDialog plays the user through the view
 * model. The answer comes back only after OK; Cancel or a close without a command gives null. The
 * dialog opens with the given owner, or with MainWindow when no owner is given.
 */
using Lorsalix.App.UI.WPF.Service;
using Lorsalix.App.UI.WPF.ViewModels;
using Xunit;

namespace Lorsalix.App.Tests.UI
{
    public class PromptMessageServiceTests
    {
        readonly PromptView _view = new PromptView();
        readonly PromptMessageService _service;

        public PromptMessageServiceTests()
        {
            _service = new PromptMessageService(new UserPromptViewModel(_view)) { MainWindow = "main" };
        }

        [Fact]
        public void Prompt_ShowsTheMessageAndReturnsTheAnswerAfterOk()
        {
            _view.User = vm => { vm.Answer = "Lobby"; vm.OKCommand.Execute(null); };

            Assert.Equal("Lobby", _service.Prompt("Area name?"));
            // "Area name?|" shows that the answer was empty when the dialog opened.
            Assert.Equal("Area name?|", _view.Shown);
            Assert.Equal("main", _view.Owner);
            Assert.Equal(1, _view.Hidden);
        }

        [Fact]
        public void Prompt_ReturnsNullAfterCancelOrAnyOtherClose_AndEachPromptStartsEmpty()
        {
            _view.User = vm => { vm.Answer = "typed"; vm.CancelCommand.Execute(null); };
            Assert.Null(_service.Prompt("owner", "First?"));
            Assert.Equal("owner", _view.Owner);
            Assert.Equal(1, _view.Hidden);

            _view.User = vm => vm.Answer = "closed";
            Assert.Null(_service.Prompt("Second?"));
            // The earlier Cancel left "typed" in the answer, yet this dialog opened with it empty
            // again.
            Assert.Equal("Second?|", _view.Shown);
        }
    }
}
