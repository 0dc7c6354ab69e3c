/*
 * Input template codes with every value written out from 0 to 10. The deprecated dimmer entries
 * keep their numbers, so that later templates such as MaintainedSwitch stay at 10.
 */
using System.Linq;

namespace Lorsalix.App.Common
{
    // Note: Inherits from C-Bus IDAsciiTable. 
    // BE Very Careful. Alter declaration order only 
    // in consultation with C-Bus API.
    public enum InputTemplate
    {
        None = 0,
        SceneButton = 1,
        ToggleButton = 2,
        SingleButtonDimmer = 3,
        DimmerOnAndUp = 4,          // Deprecated
        DimmerOffAndDown = 5,       // Deprecated
        DimmerMinOffAndDown = 6,    // Deprecated
        OccupancySensor = 7,
        LightLevelSensor = 8,
        MultiSceneButton = 9,
        MaintainedSwitch = 10,      // B05/B10 command type S$32. Input Profile in DB is profile number 51
    }
}
