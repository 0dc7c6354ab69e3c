/*
 * Sorts a list of unsorted devices on one DALI line and records the outcome in a test result;
 * startTargetAddress is 0 when omitted, and StopSort stops a sort.
 */
using System.Collections.Generic;
using Lorsalix.App.DALI.Common;
using Lorsalix.App.IO.Common;
using Lorsalix.App.Common;

namespace Lorsalix.App.DALI.Logic
{
    public interface IDaliDeviceSortManager
    {
        void Sort(DaliLine line, IList<IDALIDevice> unsortedDevices, DaliSortTestResult testResult, byte startTargetAddress = 0);

        void StopSort();
    }
}
