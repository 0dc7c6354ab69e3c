/*
 * Runs an interactive sort that gives the devices on one DALI line new addresses, either ascending
 * from a start address or, optionally, their original addresses, by asking the user whether a
 * target light is lit. Sort takes the lock and records the line, the device list and a free
 * address, then Start begins a chain of nested calls. AddressNext picks the target address, and
 * DivideAndConquer halves the candidate list by flashing half of it and asking whether the target
 * is among them. AddressCurrentTarget confirms the last remaining candidate, swaps addresses when
 * needed and calls AddressNext again. The whole sort runs synchronously on the calling thread,
 * waiting on each message-service answer. Either Finished or StopSort releases the lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Resources;
using Lorsalix.App.Common;
using Lorsalix.App.Common.Loggers;
using Lorsalix.App.DALI.Logic;
using Lorsalix.App.IO.Common;
using Lorsalix.App.UI.Common;
using Lorsalix.App.UI.WPF.DALI.Common;

namespace Lorsalix.App.DALI.Common
{
    /// <summary>
    /// Uses TryLock and Unlock from LockableObject. One sort holds the lock from Sort until
    /// Finished or StopSort.
    /// </summary>
    public class DaliDeviceSortManager : LockableObject, IDaliDeviceSortManager
    {
        #region Constants and Fields

        /// <summary>
        /// Loaded only on the first Notify, through the lazy field, so a failure to load it
        /// surfaces there and not in the constructor.
        /// </summary>
        private const string NotificationSoundResource = "pack://application:,,,/Lorsalix.App;component/resources/notify.wav";

        private readonly IDeviceManager _DeviceManager;
        private readonly IDeviceSortingMessageService _MessageService;
        private readonly IAudioPlayer _AudioPlayer;
        private readonly Lazy<StreamResourceInfo> _NotificationSound;

        private DaliSortTestResult _TestResult;
        private byte _StartTargetAddress;
        private byte _CurrentTargetAddress;
        private byte _TotalDevices;
        /// <summary>
        /// A free address on the line, used as the parking spot in three-way address swaps. It is
        /// read once per sort.
        /// </summary>
        private byte _FreeAddress;
        private DaliLine _SelectedLine;

        /// <summary>
        /// Holds the caller's own list rather than a copy. Confirmed devices are removed from it as
        /// the sort proceeds.
        /// </summary>
        private IList<IDALIDevice> _UnsortedDevices;
        /// <summary>
        /// Candidate list for the current target. It is rebuilt from _UnsortedDevices before each
        /// search and narrowed by every halving step.
        /// </summary>
        private IList<IDALIDevice> _UnsortedDevicesToTest;

        /// <summary>
        /// Public delegate fields rather than events. Each is checked for null before it is
        /// invoked.
        /// </summary>
        public DaliDeviceAddressSwappedHandler OnDeviceAddressSwapped;
        public DaliDeviceSortCompletedHandler OnDeviceSortCompleted;

        #endregion

        #region Constructors

        public DaliDeviceSortManager(IDeviceManager deviceManager,
            IDeviceSortingMessageService messageService, IAudioPlayer audioPlayer)
        {
            // Only the message service is checked here. A null device manager is accepted and
            // reported as an exception when Sort runs.
            if (messageService == null) throw new ArgumentNullException("messageService");

            _DeviceManager = deviceManager;
            _MessageService = messageService;
            _AudioPlayer = audioPlayer;
            _NotificationSound = new Lazy<StreamResourceInfo>(() => Application.GetResourceStream(new Uri(NotificationSoundResource)));
        }

        #endregion

        #region Properties

        public bool IsSorting { get; set; }

        public bool ShouldKeepOriginalAddresses { get; set; }

        public int TotalDevicesSorted { get; protected set; }

        #endregion

        #region Methods

        public void Sort(DaliLine line, IList<IDALIDevice> unsortedDevices, DaliSortTestResult testResult, byte startTargetAddress = 0)
        {
            // A sort needs a single line, so All returns at once, without taking the lock or
            // reporting anything.
            if (line == DaliLine.All) return;

            // If another sort already holds the lock, the call does nothing.
            if (TryLock())
            {
                try
                {
                    IsSorting = true;
                    TotalDevicesSorted = 0;

                    if (_DeviceManager != null)
                    {
                        AppLoggerService.DefaultService.Debug(string.Format("Starting sort on {0}..", line));

                        _DeviceManager.Line = line;
                        _UnsortedDevices = new List<IDALIDevice>();
                        _SelectedLine = line;

                        _StartTargetAddress = _CurrentTargetAddress = startTargetAddress;
                        _TestResult = testResult;
                        _UnsortedDevices = unsortedDevices;
                        // Fixes how many target addresses must be filled, before the list starts
                        // shrinking.
                        _TotalDevices = (byte)_UnsortedDevices.Count;
                        _FreeAddress = _DeviceManager.GetECGNextFreeAddress(true);

                        Start();
                    }
                    else if (_DeviceManager == null)
                    {
                        throw new ArgumentNullException("deviceManager");
                    }
                }
                catch
                {
                    // A sort that fails releases the lock, so that a later sort can run.
                    IsSorting = false;
                    Unlock();
                    throw;
                }
            }
        }

        protected void Start()
        {
            _TestResult.StartProgressing("Start addressing..", 0);
            AddressNext();
        }

        /// <summary>
        /// Called once, at the end of a successful pass or on a null answer from the user. The
        /// result and the completion callback are reported before the lock is released.
        /// </summary>
        protected void Finished(bool success = true)
        {
            string message = success ? "Addressing completed" : "Addressing failed or cancelled";
            _TestResult.Complete(message, success ? ActionStatus.Success : ActionStatus.Error);
            _MessageService.ShowEmpty();
            NotifyOnDeviceSortCompleted(success, message);
            IsSorting = false;
            Unlock();
            AppLoggerService.DefaultService.Debug(string.Format("Sort completed. Success: {0}. Message: {1}.", success, message));
        }

        /// <summary>
        /// Unlike Finished, this reports no result and raises no completion callback. It turns the
        /// lights off, clears and cancels the messages, and releases the lock.
        /// </summary>
        public void StopSort()
        {
            if (IsSorting)
            {
                BroadcastOffAndDelay();
                _TotalDevices = 0;
                _MessageService.ShowEmpty();
                _MessageService.CancelSort();
                IsSorting = false;
                Unlock();
            }
        }

        protected void AddressNext()
        {
            // This condition ends the whole sort. Each confirmed device raises TotalDevicesSorted,
            // and StopSort zeroes _TotalDevices so that it fails.
            if (TotalDevicesSorted < _TotalDevices)
            {
                // When original addresses are kept, an address that no remaining device holds is
                // skipped rather than searched for.
                if (ShouldKeepOriginalAddresses && !_UnsortedDevices.Any(dev => dev.Address == _CurrentTargetAddress))
                {
                    AppLoggerService.DefaultService.Debug(string.Format("Non-identifiable device! Skipping device '{0:00}' during sorting..", _CurrentTargetAddress));
                    SkipCurrentTargetAddress();
                    return;
                }

                var message = string.Format("{0} of {1} device addressed", TotalDevicesSorted, _TotalDevices);
                // Integer percentage of devices done. Example: 3 of 8 gives 300 / 8 = 37.
                _TestResult.CurrentProgressStatus.Update(message, ((TotalDevicesSorted) * 100) / _TotalDevices);
                _TestResult.TargetLine = _SelectedLine;
                _TestResult.TargetAddress = _CurrentTargetAddress;

                _UnsortedDevicesToTest = _UnsortedDevices.ToList();
                _TestResult.CurrentStep = 0;
                // Number of halving rounds plus the confirmation step. Example: 5 candidates give
                // ceil(log2 5) = 3, plus 1 makes 4; a single candidate gives 0 + 1 = 1.
                _TestResult.TotalStep = (int)Math.Ceiling(Math.Log(_UnsortedDevicesToTest.Count, 2)) + 1;
                DivideAndConquer(0, _UnsortedDevicesToTest.Count - 1);
            }
            else
            {
                // Leaves every light off before success is reported.
                BroadcastOffAndDelay();
                Finished();
            }
        }

        protected void SkipCurrentTargetAddress()
        {
            _CurrentTargetAddress = GetNextTargetAddress();
            AddressNext();
        }

        /// <summary>
        /// The indexes refer to the current candidate list, which is trimmed to that range first,
        /// so each recursion works on the shrunken list. Example: with 5 candidates half is 3; a
        /// lit answer keeps indexes 0 to 2 and an unlit answer keeps 3 and 4. A null answer ends
        /// the sort as failed.
        /// </summary>
        protected void DivideAndConquer(int startIndex, int lastIndex)
        {
            _TestResult.CurrentStep++;
            int total = lastIndex - startIndex + 1;
            _UnsortedDevicesToTest = _UnsortedDevicesToTest.Skip(startIndex).Take(total).ToList();

            if (total == 1)
            {
                AddressCurrentTarget(_UnsortedDevicesToTest[0]);
            }
            else
            {
                var half = (int)Math.Ceiling(total / 2d);

                FlashFirstHalf();

                var isOn = _MessageService.CheckIfTargetOn();

                if (isOn == null) { Finished(false); return; }

                if (isOn.Value)
                {
                    DivideAndConquer(0, half - 1);
                }
                else
                {
                    DivideAndConquer(half, total - 1);
                }
            }
        }

        /// <summary>
        /// Runs before each flash and at the end of a sort. The 500 ms sleep blocks whichever
        /// thread is running the sort.
        /// </summary>
        protected void BroadcastOffAndDelay()
        {
            _DeviceManager.SendCommand((int)Address.AddressType.Broadcast, (int)DALIAction.Command.DaliAction.Off);
            System.Threading.Thread.Sleep(500);
        }

        /// <summary>
        /// Uses the same rounded-up half as DivideAndConquer, so the devices lit here are exactly
        /// the ones a lit answer keeps.
        /// </summary>
        protected void FlashFirstHalf()
        {
            int total = _UnsortedDevicesToTest.Count;
            var half = (int)Math.Ceiling(total / 2d);

            BroadcastOffAndDelay(); //Turn off before addressing

            for (int i = 0; i < half; i++)
            {
                IDALIDevice dev = _UnsortedDevicesToTest[i];
                _DeviceManager.Identify(dev, DeviceIndentification.MaxOff, true, false);
            }
        }

        /// <summary>
        /// CurrentStep jumps to TotalStep because the search is over. Identification ends before
        /// the answer is checked, so the device also stops flashing when the user cancels. A
        /// negative answer leaves the target address and the remaining devices unchanged, so
        /// AddressNext starts a fresh search for the same address.
        /// </summary>
        protected void AddressCurrentTarget(IDALIDevice target)
        {
            _TestResult.CurrentStep = _TestResult.TotalStep;

            Notify(target);
            var correctlyAddressed = _MessageService.CheckIfTargetCorrectlyAddressed();
            _DeviceManager.EndIdentify();

            if (correctlyAddressed == null) { Finished(false); return; }

            if (correctlyAddressed.Value)
            {
                // Captured before the swap so the displaced device can later be found under the
                // target's former address.
                var existingTargetAddress = target.Address;

                if (_CurrentTargetAddress != target.Address)
                {
                    AssignAddressToTarget(target);
                    NotifyOnDeviceAddressSwapped(existingTargetAddress, target);
                }

                TotalDevicesSorted++;
                // Also removes the device from the caller's list, because _UnsortedDevices is that
                // list.
                _UnsortedDevices.Remove(target);

                //Normally it just increments
                _CurrentTargetAddress = GetNextTargetAddress();
            }

            AddressNext();
        }

        /// <summary>
        /// When original addresses are kept and devices remain, returns the lowest address still
        /// held by an unsorted device. Otherwise it stores and returns the current address plus
        /// one.
        /// </summary>
        protected byte GetNextTargetAddress()
        {
            if (ShouldKeepOriginalAddresses && _UnsortedDevices.Any())
            {
                return (byte)_UnsortedDevices.Min(dev => dev.Address);
            }
            else
            {
                return _CurrentTargetAddress = (byte)(_CurrentTargetAddress + 1);
            }
        }

        /// <summary>
        /// Called after the swap, so the device now found at otherDeviceAddress is the one
        /// displaced from the target address. Passes null when no remaining device holds that
        /// address.
        /// </summary>
        protected void NotifyOnDeviceAddressSwapped(short otherDeviceAddress, IDALIDevice targetDevice)
        {
            if (OnDeviceAddressSwapped != null)
            {
                var otherDevice = _UnsortedDevices.Where(dev => dev.Address == otherDeviceAddress).ToList();
                IDALIDevice device = otherDevice.Any() ? otherDevice.First() : null;
                OnDeviceAddressSwapped(targetDevice, device);
            }
        }

        protected void NotifyOnDeviceSortCompleted(bool success, string message)
        {
            if (OnDeviceSortCompleted != null)
            {
                OnDeviceSortCompleted(success, message);
            }
        }

        /// <summary>
        /// Three moves through the free address, so neither device ever collides with the other.
        /// Example: target address 3, device at 7, free address 20 gives the moves 3 to 20, 7 to 3,
        /// then 20 to 7.
        /// </summary>
        protected void AssignAddressToTarget(IDALIDevice target)
        {
            _DeviceManager.MoveAddress(_CurrentTargetAddress, _FreeAddress, false);
            _DeviceManager.MoveAddress((byte)target.Address, _CurrentTargetAddress, false);
            _DeviceManager.MoveAddress(_FreeAddress, (byte)target.Address, false);

            SwapDevicesInDeviceManager(target, _CurrentTargetAddress);
        }

        /// <summary>
        /// Mirrors the bus swap in memory. The device holding newAddress takes the target's old
        /// address, then the target takes newAddress.
        /// </summary>
        protected virtual void SwapDevicesInDeviceManager(IDALIDevice target, byte newAddress)
        {
            var oldDevice = _UnsortedDevices.Where(dev => dev.Address == newAddress).ToList();
            if (oldDevice.Any())
            {
                oldDevice.First().Address = target.Address;
            }
            target.Address = newAddress;
        }

        #region Notification Indicators

        protected void Notify(IDALIDevice target)
        {
            _DeviceManager.Identify(target, DeviceIndentification.MaxOff, true, true);
            // If the lazy value is null, a null stream is still passed to the player.
            Stream stream = _NotificationSound.Value != null ? _NotificationSound.Value.Stream : null;
            _AudioPlayer.Play(stream, 1);
        }

        #endregion

        #endregion
    }
}
