/*
 * Drives FileSelectionService's dialogs by answering them from a timer, then checks the result.
 * After OK it expects success and the chosen path; after Cancel it expects failure and an empty
 * path. Each test instance creates its own random temporary folder, which Dispose deletes with its
 * contents.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lorsalix.App.UI.Common;
using Lorsalix.App.UI.WinForms.Service;
using Xunit;

namespace Lorsalix.App.Tests.UI
{
    [Collection("Static state")]
    public class FileSelectionServiceTests : IDisposable
    {
        readonly FileSelectionService _service = new FileSelectionService();
        /// <summary>
        /// xUnit builds one instance per test, so this runs for each test and every test gets a
        /// fresh folder.
        /// </summary>
        readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose() => Directory.Delete(_dir, true);

        // Mono's dialogs are managed forms: a timer ticking in the dialog's own loop types the
        // file name, if any, and then presses OK or Cancel; whatever is still open later is closed.
        static FileSelectionResult Answer(Func<FileSelectionResult> show, bool ok, string fileName = null)
        {
            // Counts only ticks that find a modal form. The first such tick answers the dialog.
            // Later ticks do nothing until the count passes 10, roughly half a second at 50 ms,
            // and then close whatever modal form is still open.
            var ticks = 0;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The timer ticks inside the dialog's own loop, so the last modal form is the
                    // dialog that show opened.
                    var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (form == null || ticks++ > 0)
                    {
                        if (ticks > 10) form?.Close();
                        return;
                    }
                    // The exact type check skips ComboBox subclasses, and the DropDown style picks
                    // the editable box that takes the typed name; with no fileName the box is left
                    // as it is.
                    var name = form.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (fileName != null) name.Text = fileName;
                    // BeginInvoke queues the click so it runs after this tick handler returns,
                    // rather than closing the dialog from inside the tick.
                    form.BeginInvoke((Action)(ok ? form.AcceptButton : form.CancelButton).PerformClick);
                };
                timer.Start();
                // show blocks in the dialog's modal loop while the timer keeps ticking; the using
                // disposes the timer once the dialog returns.
                return show();
            }
        }

        [Fact]
        public void ShowFolderSelection_GivesTheChosenFolderAfterOkAndNothingAfterCancel()
        {
            var chosen = Answer(() => _service.ShowFolderSelection(_dir), true);
            Assert.True(chosen.SelectionSuccessful);
            Assert.Equal(_dir, chosen.SelectedPath);

            var cancelled = Answer(() => _service.ShowFolderSelection(_dir), false);
            Assert.False(cancelled.SelectionSuccessful);
            // After Cancel the path is an empty string, not null.
            Assert.Equal("", cancelled.SelectedPath);
        }

        [Fact]
        public void ShowExistingFileSelection_GivesTheFileAfterOkAndNothingAfterCancel()
        {
            var file = Path.Combine(_dir, "site.xml");
            File.WriteAllText(file, "<site/>");

            var chosen = Answer(() => _service.ShowExistingFileSelection(file, "Sites|*.xml"), true);
            Assert.True(chosen.SelectionSuccessful);
            Assert.Equal(file, chosen.SelectedPath);

            var cancelled = Answer(() => _service.ShowExistingFileSelection(file, "Sites|*.xml"), false);
            Assert.False(cancelled.SelectionSuccessful);
            Assert.Equal("", cancelled.SelectedPath);
        }

        [Fact]
        public void ShowFileSelection_OpensInTheInitialDirectoryAndTakesANewName()
        {
            var chosen = Answer(() => _service.ShowFileSelection(_dir, "Sites|*.xml"), true, "new.xml");
            Assert.True(chosen.SelectionSuccessful);
            // The typed name is joined to the initial directory, so the result is the full path of
            // a file that need not exist.
            Assert.Equal(Path.Combine(_dir, "new.xml"), chosen.SelectedPath);
        }
    }
}
