/*
 * Serves as the message service that the sort manager calls during sorting. Each question method
 * resets the stored answer, switches SortingState to show a screen, and then waits on the shared
 * wait event. The answer commands store true or false and stop that wait, and the question method
 * returns whatever was stored. Commands are enabled only while waiting and only in the matching
 * state, and a change in the wait event's IsWaiting re-raises their CanExecute state. Sort hands
 * the devices, the line, the shared test result and the start address to SortManager, which must
 * be set first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Lorsalix.App.Common;
using Lorsalix.App.DALI.Common;
using Lorsalix.App.DALI.Logic;
using Lorsalix.App.UI.WPF.Common;
using Lorsalix.App.UI.WPF.DALI.Common;
using Lorsalix.App.UI.WPF.DALI.Views;
using Lorsalix.App.UI.WPF.Helper;

namespace Lorsalix.App.UI.WPF.DALI.ViewModels
{
    /// <summary>
    /// NonShared means MEF builds a new view model for each import, so each dialog gets its own
    /// wait event and answer.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SortDeviceAddressDialViewModel : AppViewModel<ISortDeviceAddressDialView>, IDeviceSortingMessageService
    {
        /// <summary>
        /// Question methods wait on this, while the answer commands and CancelSort stop it; its
        /// IsWaiting flag also controls which commands are enabled.
        /// </summary>
        private readonly WaitEvent _Waiter;

        private ICommand _AnswerYesCommand;
        private ICommand _AnswerNoCommand;
        private ICommand _ConfirmCommand;
        private ICommand _RestartCommand;

        private DeviceSortingState _SortingState;
        private IDaliDeviceSortManager _SortManager;
        /// <summary>
        /// A null value means no answer was given. Each question resets it, so a cancelled wait
        /// returns null instead of an earlier answer.
        /// </summary>
        private bool? _Answer;
        /// <summary>
        /// Created here so Sort can always pass a non-null result object to the manager, and
        /// ChangeTargetLine can write into it.
        /// </summary>
        private DaliSortTestResult _CurrentTestResult;

        [ImportingConstructor]
        public SortDeviceAddressDialViewModel(ISortDeviceAddressDialView view)
            : base(view)
        {
            _Waiter = new WaitEvent();

            // Listening to IsWaiting lets the buttons enable themselves when a question starts
            // waiting and disable themselves once it is answered.
            AddWeakEventListener(_Waiter, OnWaitEventPropertyChanged);

            _CurrentTestResult = new DaliSortTestResult();
        }

        public ICommand AnswerYesCommand
        {
            get { return _AnswerYesCommand; }
            set
            {
                if (_AnswerYesCommand != value)
                {
                    _AnswerYesCommand = value;
                    RaisePropertyChanged(() => AnswerYesCommand);
                }
            }
        }

        public ICommand AnswerNoCommand
        {
            get { return _AnswerNoCommand; }
            set
            {
                if (_AnswerNoCommand != value)
                {
                    _AnswerNoCommand = value;
                    RaisePropertyChanged(() => AnswerNoCommand);
                }
            }
        }

        public ICommand ConfirmCommand
        {
            get { return _ConfirmCommand; }
            set
            {
                if (_ConfirmCommand != value)
                {
                    _ConfirmCommand = value;
                    RaisePropertyChanged(() => ConfirmCommand);
                }
            }
        }

        public ICommand RestartCommand
        {
            get { return _RestartCommand; }
            set
            {
                if (_RestartCommand != value)
                {
                    _RestartCommand = value;
                    RaisePropertyChanged(() => RestartCommand);
                }
            }
        }

        public DeviceSortingState SortingState
        {
            get { return _SortingState; }
            set
            {
                if (_SortingState != value)
                {
                    _SortingState = value;
                    RaisePropertyChanged(() => SortingState);
                }
            }
        }

        public IDaliDeviceSortManager SortManager
        {
            get { return _SortManager; }
            set
            {
                if (_SortManager != value)
                {
                    _SortManager = value;
                    RaisePropertyChanged(() => SortManager);
                }
            }
        }

        public DaliSortTestResult CurrentTestResult
        {
            get { return _CurrentTestResult; }
            set
            {
                if (_CurrentTestResult != value)
                {
                    _CurrentTestResult = value;
                    RaisePropertyChanged(() => CurrentTestResult);
                }
            }
        }

        /// <summary>
        /// The fields are set directly, so no property-changed notice is raised. Confirm reuses
        /// AnswerYes and Restart reuses AnswerNo, so on the confirm screen true means correctly
        /// addressed and false means restart; the two pairs differ only in which screen enables
        /// them.
        /// </summary>
        protected override void WireCommands()
        {
            _AnswerYesCommand = new AppDelegateCommand(AnswerYes, CanAnswer);
            _AnswerNoCommand = new AppDelegateCommand(AnswerNo, CanAnswer);
            _ConfirmCommand = new AppDelegateCommand(AnswerYes, CanConfirm);
            _RestartCommand = new AppDelegateCommand(AnswerNo, CanConfirm);
        }

        protected void UpdateCommandStates()
        {
            CommandHelper.RaiseCanExecuteChanged(_AnswerYesCommand);
            CommandHelper.RaiseCanExecuteChanged(_AnswerNoCommand);
            CommandHelper.RaiseCanExecuteChanged(_ConfirmCommand);
            CommandHelper.RaiseCanExecuteChanged(_RestartCommand);
        }

        protected void AnswerYes()
        {
            _Answer = true;
            _Waiter.StopWaiting();
        }

        protected void AnswerNo()
        {
            _Answer = false;
            _Waiter.StopWaiting();
        }

        /// <summary>
        /// Example: if SortingState is WaitingForAddressingConfirmation, Yes and No stay disabled
        /// while Confirm and Restart are enabled, even though both pairs share the same wait.
        /// </summary>
        protected bool CanAnswer()
        {
            return _Waiter.IsWaiting && _SortingState == DeviceSortingState.WaitingForOnOffConfirmation;
        }

        protected bool CanConfirm()
        {
            return _Waiter.IsWaiting && _SortingState == DeviceSortingState.WaitingForAddressingConfirmation;
        }

        /// <summary>
        /// Returns true or false from the Yes or No command, or null if the wait was stopped by
        /// CancelSort.
        /// </summary>
        public bool? CheckIfTargetOn()
        {
            _Answer = null;

            ShowYesNoScreen();

            // The answer is read only after this returns, so it must be set before StopWaiting, as
            // AnswerYes and AnswerNo do.
            _Waiter.Wait();

            return _Answer;
        }

        /// <summary>
        /// Returning to Normal disables all four commands, because both CanAnswer and CanConfirm
        /// need a waiting state.
        /// </summary>
        public void ShowEmpty()
        {
            SortingState = DeviceSortingState.Normal;
        }

        public bool? CheckIfTargetCorrectlyAddressed()
        {
            _Answer = null;

            ShowConfirmScreen();

            _Waiter.Wait();

            return _Answer;
        }

        protected void ShowYesNoScreen()
        {
            SortingState = DeviceSortingState.WaitingForOnOffConfirmation;
        }

        protected void ShowConfirmScreen()
        {
            SortingState = DeviceSortingState.WaitingForAddressingConfirmation;
        }

        private void OnWaitEventPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The property name is compared as a string, so it has to match the wait event's
            // property exactly.
            if (propertyChangedEventArgs.PropertyName == "IsWaiting")
                UpdateCommandStates();
        }


        //Sorter Methods

        /// <summary>
        /// Sorts the specified unsorted devices.
        /// </summary>
        /// <param name="unsortedDevices">The unsorted devices.</param>
        /// <param name="line">The target line.</param>
        /// <param name="startTargetAddress">The start target address.</param>
        /// <exception cref="System.ArgumentNullException">unsortedDevices</exception>
        public void Sort(IList<Lorsalix.App.IO.Common.IDALIDevice> unsortedDevices, DaliLine line, byte startTargetAddress = 0)
        {
            // The check runs before the view takes focus, so a null list leaves the view
            // unchanged.
            if (unsortedDevices == null) throw new ArgumentNullException("unsortedDevices");

            CommandHelper.Execute(new AppDelegateCommand(ViewCore.PutFocus));
            // The manager gets the same object exposed as CurrentTestResult, so the view model and
            // the manager share one result instance.
            _SortManager.Sort(line, unsortedDevices, _CurrentTestResult, startTargetAddress);
        }

        /// <summary>
        /// Cancels the sort.
        /// </summary>
        public void CancelSort()
        {
            // Stopping without setting an answer makes the pending question return null; if
            // nothing is waiting, the call does nothing.
            if (_Waiter.IsWaiting) _Waiter.StopWaiting();
        }


        public void ChangeTargetLine(DaliLine line)
        {
            // The existing result is changed in place; the CurrentTestResult setter is not used,
            // so no property-changed notice is raised for it.
            CurrentTestResult.TargetLine = line;
        }


    }
}
