/*
 * Asks the user questions during a sort; a bool? answer can also be null, besides yes and no.
 */
namespace Lorsalix.App.UI.WPF.DALI.Common
{
    public interface IDeviceSortingMessageService
    {
        bool? CheckIfTargetOn();

        bool? CheckIfTargetCorrectlyAddressed();

        void ShowEmpty();

        void CancelSort();
    }
}
