/*
 * Defines the selectable actions for an input's configuration as id/text pairs. Given a function
 * type and an action index, it picks the preset list to offer, the id to preselect and the label
 * to show. GetActionOptions is the single entry point. It first gives every output a fallback
 * value, then dispatches on the function type to one protected helper. Afterwards it supplies a
 * generic "Action N:" label to any helper that left the description empty. The static lists are
 * built once and every caller receives the same instances, so the lists and the tags inside them
 * are shared state.
 */
using System;
using System.Collections.Generic;

namespace Lorsalix.App.DALI.Common
{
    /// <summary>
    /// Pairs a numeric action id with its display text. The same id can appear in several lists,
    /// each time as a separate object.
    /// </summary>
    public class ActionTag
    {
        #region Fields and Properties

        /// <summary>
        /// Id of the Custom entry in every list that offers one. Those entries are built with
        /// isCustom true, though DeviceTypeList also flags its id 1 entry as custom.
        /// </summary>
        public const int CUSTOM_ACTION_ID = 150;

        /// <summary>
        /// Returned when a function type or index has no options. It is one shared List instance,
        /// so anything added to it would appear for every such case.
        /// </summary>
        private static readonly IList<ActionTag> _EmptyList = new List<ActionTag>();

        /// <summary>
        /// Every action id, in ascending order: 0 to 8 for level commands, 16 to 31 for the sixteen
        /// scenes, 144 and 145, the Custom id, then 254 and 255. Ids 9 to 15 and 32 to 143 are not
        /// in this list.
        /// </summary>
        private static readonly IList<ActionTag> _FullList = new List<ActionTag>
        {
            new ActionTag(0, "OFF"),
            new ActionTag(1, "UP"),
            new ActionTag(2, "DOWN"),
            new ActionTag(3, "STEP UP"),
            new ActionTag(4, "STEP DOWN"),
            new ActionTag(5, "RECALL MAX"),
            new ActionTag(6, "RECALL MIN"),
            new ActionTag(7, "STEP DOWN AND OFF"),
            new ActionTag(8, "ON AND STEP UP"),

            new ActionTag(16, "GOTO SCENE01"),
            new ActionTag(17, "GOTO SCENE02"),
            new ActionTag(18, "GOTO SCENE03"),
            new ActionTag(19, "GOTO SCENE04"),
            new ActionTag(20, "GOTO SCENE05"),
            new ActionTag(21, "GOTO SCENE06"),
            new ActionTag(22, "GOTO SCENE07"),
            new ActionTag(23, "GOTO SCENE08"),
            new ActionTag(24, "GOTO SCENE09"),
            new ActionTag(25, "GOTO SCENE10"),
            new ActionTag(26, "GOTO SCENE11"),
            new ActionTag(27, "GOTO SCENE12"),
            new ActionTag(28, "GOTO SCENE13"),
            new ActionTag(29, "GOTO SCENE14"),
            new ActionTag(30, "GOTO SCENE15"),
            new ActionTag(31, "GOTO SCENE16"),

            new ActionTag(144, "User Sequence 1"), //DaliActionCode.INPUT_EVENT_COMPLETE
            new ActionTag(145, "User Sequence 2"), //DaliActionCode.INPUT_EVENT_CANCEL

            new ActionTag(CUSTOM_ACTION_ID, "Custom", true),
            new ActionTag(254, "Nothing"),
            new ActionTag(255, "Disabled")
        };

        /// <summary>
        /// Holds only Disabled (255) and a custom entry with id 1. The toggle helper offers it for
        /// index 3.
        /// </summary>
        private static readonly IList<ActionTag> _DeviceTypeList = new List<ActionTag>
        {
            new ActionTag(255, "Disabled"),
            new ActionTag(1, "DeviceType", true)
        };

        /// <summary>
        /// For a dimmer's first short press: RECALL MAX, RECALL MIN, ON AND STEP UP and the sixteen
        /// scenes, plus Custom and Disabled. OFF and the plain up and down commands are left out.
        /// </summary>
        private static readonly IList<ActionTag> _DimmerOnList = new List<ActionTag>
        {
            new ActionTag(5, "RECALL MAX"),
            new ActionTag(6, "RECALL MIN"),
            new ActionTag(8, "ON AND STEP UP"),

            new ActionTag(16, "GOTO SCENE01"),
            new ActionTag(17, "GOTO SCENE02"),
            new ActionTag(18, "GOTO SCENE03"),
            new ActionTag(19, "GOTO SCENE04"),
            new ActionTag(20, "GOTO SCENE05"),
            new ActionTag(21, "GOTO SCENE06"),
            new ActionTag(22, "GOTO SCENE07"),
            new ActionTag(23, "GOTO SCENE08"),
            new ActionTag(24, "GOTO SCENE09"),
            new ActionTag(25, "GOTO SCENE10"),
            new ActionTag(26, "GOTO SCENE11"),
            new ActionTag(27, "GOTO SCENE12"),
            new ActionTag(28, "GOTO SCENE13"),
            new ActionTag(29, "GOTO SCENE14"),
            new ActionTag(30, "GOTO SCENE15"),
            new ActionTag(31, "GOTO SCENE16"),

            new ActionTag(CUSTOM_ACTION_ID, "Custom", true),
            new ActionTag(255, "Disabled")
        };

        /// <summary>
        /// Shared by the dimmer and memory-dimmer helpers for the second short press: OFF, RECALL
        /// MIN and the scenes, plus Custom and Disabled.
        /// </summary>
        private static readonly IList<ActionTag> _DimmerOffList = new List<ActionTag>
        {
            new ActionTag(0, "OFF"),
            new ActionTag(6, "RECALL MIN"),

            new ActionTag(16, "GOTO SCENE01"),
            new ActionTag(17, "GOTO SCENE02"),
            new ActionTag(18, "GOTO SCENE03"),
            new ActionTag(19, "GOTO SCENE04"),
            new ActionTag(20, "GOTO SCENE05"),
            new ActionTag(21, "GOTO SCENE06"),
            new ActionTag(22, "GOTO SCENE07"),
            new ActionTag(23, "GOTO SCENE08"),
            new ActionTag(24, "GOTO SCENE09"),
            new ActionTag(25, "GOTO SCENE10"),
            new ActionTag(26, "GOTO SCENE11"),
            new ActionTag(27, "GOTO SCENE12"),
            new ActionTag(28, "GOTO SCENE13"),
            new ActionTag(29, "GOTO SCENE14"),
            new ActionTag(30, "GOTO SCENE15"),
            new ActionTag(31, "GOTO SCENE16"),

            new ActionTag(CUSTOM_ACTION_ID, "Custom", true),
            new ActionTag(255, "Disabled")
        };

        /// <summary>
        /// Each long-press list holds only the continuous and the single-step command for one
        /// direction, plus Custom and Disabled. The down list mirrors this one.
        /// </summary>
        private static readonly IList<ActionTag> _DimmerUpList = new List<ActionTag>
        {
            new ActionTag(1, "UP"),
            new ActionTag(3, "STEP UP"),

            new ActionTag(CUSTOM_ACTION_ID, "Custom", true),
            new ActionTag(255, "Disabled")
        };

        private static readonly IList<ActionTag> _DimmerDownList = new List<ActionTag>
        {
            new ActionTag(2, "DOWN"),
            new ActionTag(4, "STEP DOWN"),

            new ActionTag(CUSTOM_ACTION_ID, "Custom", true),
            new ActionTag(255, "Disabled")
        };

        /// <summary>
        /// Puts GOTO SCENE16 (id 31) first, ahead of the recall commands. This matches the default
        /// of 31 that GetActionOptionsMemory preselects for the first short press.
        /// </summary>
        private static readonly IList<ActionTag> _MemoryDimmerOnList = new List<ActionTag>
        {
            new ActionTag(31, "GOTO SCENE16"),
            new ActionTag(5, "RECALL MAX"),
            new ActionTag(6, "RECALL MIN"),

            new ActionTag(CUSTOM_ACTION_ID, "Custom", true),
            new ActionTag(255, "Disabled")
        };

        /// <summary>
        /// Has the same ids as FullList without 144 and 145, plus 231 to 234 for turning the PIR
        /// and the sensor off and on. Within this class it is reached only through the SequenceList
        /// property, not through GetActionOptions.
        /// </summary>
        private static readonly IList<ActionTag> _SequenceList = new List<ActionTag>
        {
            new ActionTag(0, "OFF"),
            new ActionTag(1, "UP"),
            new ActionTag(2, "DOWN"),
            new ActionTag(3, "STEP UP"),
            new ActionTag(4, "STEP DOWN"),
            new ActionTag(5, "RECALL MAX"),
            new ActionTag(6, "RECALL MIN"),
            new ActionTag(7, "STEP DOWN AND OFF"),
            new ActionTag(8, "ON AND STEP UP"),
            new ActionTag(16, "GOTO SCENE01"),
            new ActionTag(17, "GOTO SCENE02"),
            new ActionTag(18, "GOTO SCENE03"),
            new ActionTag(19, "GOTO SCENE04"),
            new ActionTag(20, "GOTO SCENE05"),
            new ActionTag(21, "GOTO SCENE06"),
            new ActionTag(22, "GOTO SCENE07"),
            new ActionTag(23, "GOTO SCENE08"),
            new ActionTag(24, "GOTO SCENE09"),
            new ActionTag(25, "GOTO SCENE10"),
            new ActionTag(26, "GOTO SCENE11"),
            new ActionTag(27, "GOTO SCENE12"),
            new ActionTag(28, "GOTO SCENE13"),
            new ActionTag(29, "GOTO SCENE14"),
            new ActionTag(30, "GOTO SCENE15"),
            new ActionTag(31, "GOTO SCENE16"),

            new ActionTag(231, "TURN OFF PIR"),
            new ActionTag(232, "TURN ON PIR"),
            new ActionTag(233, "TURN OFF SENSOR"),
            new ActionTag(234, "TURN ON SENSOR"),

            new ActionTag(CUSTOM_ACTION_ID, "Custom", true),
            new ActionTag(254, "Nothing"),
            new ActionTag(255, "Disabled")
        };

        /// <summary>
        /// Numbered independently from 1, so ids here do not match FullList. RECALL MAX is 1 and
        /// GOTO SCENE01 is 6 here, but 5 and 16 in FullList, so an id from this list must not be
        /// read as an action id from the other lists. It has no Custom or Disabled entry.
        /// </summary>
        private static readonly IList<ActionTag> _SensorDetectionList = new List<ActionTag>
        {
            new ActionTag(1, "RECALL MAX"),
            new ActionTag(2, "ARC LEVEL"),
            new ActionTag(3, "ON TO MEMORY LEVEL"),
            new ActionTag(4, "NO ACTION"),
            new ActionTag(5, "RECALL MIN"),
            new ActionTag(6, "GOTO SCENE01"),
            new ActionTag(7, "GOTO SCENE02"),
            new ActionTag(8, "GOTO SCENE03"),
            new ActionTag(9, "GOTO SCENE04"),
            new ActionTag(10, "GOTO SCENE05"),
            new ActionTag(11, "GOTO SCENE06"),
            new ActionTag(12, "GOTO SCENE07"),
            new ActionTag(13, "GOTO SCENE08"),
            new ActionTag(14, "GOTO SCENE09"),
            new ActionTag(15, "GOTO SCENE10"),
            new ActionTag(16, "GOTO SCENE11"),
            new ActionTag(17, "GOTO SCENE12"),
            new ActionTag(18, "GOTO SCENE13"),
            new ActionTag(19, "GOTO SCENE14"),
            new ActionTag(20, "GOTO SCENE15"),
            new ActionTag(21, "GOTO SCENE16"),
        };

        /// <summary>
        /// Numbered independently again, and differently from SensorDetectionList. RECALL MAX is 3
        /// here but 1 there, and the scenes run from 5 to 20 instead of 6 to 21.
        /// </summary>
        private static readonly IList<ActionTag> _SensorPowerOnList = new List<ActionTag>
        {
            new ActionTag(1, "NO ACTION"),
            new ActionTag(2, "OFF"),
            new ActionTag(3, "RECALL MAX"),
            new ActionTag(4, "RECALL MIN"),
            new ActionTag(5, "GOTO SCENE01"),
            new ActionTag(6, "GOTO SCENE02"),
            new ActionTag(7, "GOTO SCENE03"),
            new ActionTag(8, "GOTO SCENE04"),
            new ActionTag(9, "GOTO SCENE05"),
            new ActionTag(10, "GOTO SCENE06"),
            new ActionTag(11, "GOTO SCENE07"),
            new ActionTag(12, "GOTO SCENE08"),
            new ActionTag(13, "GOTO SCENE09"),
            new ActionTag(14, "GOTO SCENE10"),
            new ActionTag(15, "GOTO SCENE11"),
            new ActionTag(16, "GOTO SCENE12"),
            new ActionTag(17, "GOTO SCENE13"),
            new ActionTag(18, "GOTO SCENE14"),
            new ActionTag(19, "GOTO SCENE15"),
            new ActionTag(20, "GOTO SCENE16"),
        };

        /// <summary>
        /// Each of these properties returns the shared static list itself, not a copy.
        /// </summary>
        public static IList<ActionTag> EmptyList { get { return _EmptyList; } }

        public static IList<ActionTag> FullList { get { return _FullList; } }

        public static IList<ActionTag> SequenceList { get { return _SequenceList; } }

        public static IList<ActionTag> SensorDetectionList { get { return _SensorDetectionList; } }

        public static IList<ActionTag> SensorPowerOnList { get { return _SensorPowerOnList; } }

        public static IList<ActionTag> DeviceTypeList { get { return _DeviceTypeList; } }

        public static IList<ActionTag> DimmerOnList { get { return _DimmerOnList; } }

        public static IList<ActionTag> DimmerOffList { get { return _DimmerOffList; } }

        public static IList<ActionTag> DimmerUpList { get { return _DimmerUpList; } }

        public static IList<ActionTag> DimmerDownList { get { return _DimmerDownList; } }

        public static IList<ActionTag> MemoryDimmerOnList { get { return _MemoryDimmerOnList; } }

        public int Id { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Key and Value are read-only aliases of Text and Id, so changing Text or Id changes them
        /// too.
        /// </summary>
        public string Key { get { return this.Text; } }

        /// <summary>
        /// Set only through the optional constructor argument. It is true for the Custom entries
        /// and the DeviceType entry.
        /// </summary>
        public bool IsCustom { get; set; }

        public int Value { get { return this.Id; } }


        #endregion

        #region Constructors

        /// <summary>
        /// isCustom defaults to false, so only entries that pass true are flagged.
        /// </summary>
        public ActionTag(int id, string text, bool isCustom = false)
        {
            this.Id = id;
            this.Text = text;
            this.IsCustom = isCustom;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills four outputs for one function type and action index. A function type other than 0,
        /// 1, 2, 3, 4, 7 or 8 keeps the fallbacks: the empty list, the Disable default and a
        /// generic label. Example: functionType 2 with index 3 gives DimmerUpList, default UP and
        /// "Long Press 1:". Example: functionType 4 with index 2 gives FullList and default OFF,
        /// and because that helper sets no description the label becomes "Action 2:".
        /// </summary>
        public static void GetActionOptions(int functionType, int index,
            out IList<ActionTag> actionTags, out int defaultActionValue, out string actionDescription, out bool isConfigurable)
        {
            // These assignments happen before the switch, so every path leaves the out parameters
            // assigned. An unknown function type returns these values unchanged.
            actionTags = EmptyList;
            defaultActionValue = (int)StateTypes.Disable;
            actionDescription = string.Empty;
            // Only the rotary case clears this. Every other function type, unknown ones included,
            // reports its actions as configurable.
            isConfigurable = true;

            switch (functionType)
            {
                case 0: //FUNCTION_ACTION:
                    GetActionOptionsAction(index, out actionTags, out defaultActionValue, out actionDescription);
                    break;
                case 1: //FUNCTION_TOGGLE:
                    GetActionOptionsToggle(index, out actionTags, out defaultActionValue, out actionDescription);
                    break;
                case 2: //FUNCTION_DIMMER:
                    GetActionOptionsDimmer(index, out actionTags, out defaultActionValue, out actionDescription);
                    break;
                case 4: //FUNCTION_MAINTAINED:
                    GetActionOptionsMaintained(index, out actionTags, out defaultActionValue);
                    break;
                case 3: //FUNCTION_MEMORY_DIMMER:
                    GetActionOptionsMemory(index, out actionTags, out defaultActionValue, out actionDescription);
                    break;
                case 7: //FUNCTION_SENSOR:
                    GetActionOptionsMaintainedSensor(index, out actionTags, out defaultActionValue);
                    break;
                case 8: //FUNCTION_ROTARY:
                    GetActionOptionsRotary(index, out actionTags, out defaultActionValue);
                    isConfigurable = false;
                    break;
            }

            // Covers helpers that return no description (maintained, sensor, rotary, toggle index
            // 3 and 4, and unmatched indexes), so every result carries a label. Index 0 gives
            // "Action 0:".
            if (actionDescription == string.Empty) actionDescription = string.Format("Action {0}:", index);
        }

        /// <summary>
        /// Offers FullList for every index, including indexes outside 1 to 4. Only index 1
        /// preselects RECALL MAX; all others default to Disable.
        /// </summary>
        protected static void GetActionOptionsAction(int index,
            out IList<ActionTag> actionTags, out int defaultActionValue, out string actionDescription)
        {
            actionTags = FullList;
            defaultActionValue = (int)StateTypes.Disable;
            actionDescription = string.Empty;

            switch (index)
            {
                case 1:
                    defaultActionValue = (int)DaliActionCode.RECALL_MAX;
                    actionDescription = "Action 1:";
                    break;
                case 2: actionDescription = "Action 2:"; break;
                case 3: actionDescription = "Action 3:"; break;
                case 4: actionDescription = "Action 4:"; break;
            }
        }

        /// <summary>
        /// Indexes 1 and 2 offer FullList, preselecting RECALL MAX and OFF. Index 3 offers the
        /// device-type list with no label of its own, so it ends up as "Action 3:". Index 4 and any
        /// unmatched index offer nothing.
        /// </summary>
        protected static void GetActionOptionsToggle(int index,
            out IList<ActionTag> actionTags, out int defaultActionValue, out string actionDescription)
        {
            actionTags = EmptyList;
            defaultActionValue = (int)StateTypes.Disable;
            actionDescription = string.Empty;

            switch (index)
            {
                case 1:
                    actionTags = FullList;
                    defaultActionValue = (int)DaliActionCode.RECALL_MAX;
                    actionDescription = "Action 1:";
                    break;
                case 2:
                    actionTags = FullList;
                    defaultActionValue = (int)DaliActionCode.OFF;
                    actionDescription = "Action 2:";
                    break;
                case 3:
                    actionTags = DeviceTypeList;
                    defaultActionValue = (int)StateTypes.Disable;
                    break;
                case 4: actionTags = EmptyList; break;
            }
        }

        /// <summary>
        /// Maps the four indexes to two short presses and two long presses. Each has its own
        /// restricted list, with defaults RECALL MAX, OFF, UP and DOWN in that order. Indexes
        /// outside 1 to 4 get the empty list.
        /// </summary>
        protected static void GetActionOptionsDimmer(int index,
            out IList<ActionTag> actionTags, out int defaultActionValue, out string actionDescription)
        {
            actionTags = EmptyList;
            defaultActionValue = (int)StateTypes.Disable;
            actionDescription = string.Empty;

            switch (index)
            {
                case 1:
                    actionTags = DimmerOnList;
                    defaultActionValue = (int)DaliActionCode.RECALL_MAX;
                    actionDescription = "Short Press 1:";
                    break;
                case 2:
                    actionTags = DimmerOffList;
                    defaultActionValue = (int)DaliActionCode.OFF;
                    actionDescription = "Short Press 2:";
                    break;
                case 3:
                    actionTags = DimmerUpList;
                    defaultActionValue = (int)DaliActionCode.UP;
                    actionDescription = "Long Press 1:";
                    break;
                case 4:
                    actionTags = DimmerDownList;
                    defaultActionValue = (int)DaliActionCode.DOWN;
                    actionDescription = "Long Press 2:";
                    break;
            }
        }

        /// <summary>
        /// Matches the toggle's first two indexes but sets no descriptions, so the labels come from
        /// the generic fallback. Indexes 3 and 4 explicitly get the empty list, the same result as
        /// any unmatched index.
        /// </summary>
        protected static void GetActionOptionsMaintained(int index,
            out IList<ActionTag> actionTags, out int defaultActionValue)
        {
            actionTags = EmptyList;
            defaultActionValue = (int)StateTypes.Disable;

            switch (index)
            {
                case 1:
                    actionTags = FullList;
                    defaultActionValue = (int)DaliActionCode.RECALL_MAX;
                    break;
                case 2:
                    actionTags = FullList;
                    defaultActionValue = (int)DaliActionCode.OFF;
                    break;
                case 3:
                case 4: actionTags = EmptyList; break;
            }
        }

        /// <summary>
        /// Same layout as the dimmer helper except for the first short press. That press uses
        /// MemoryDimmerOnList and preselects scene 16 instead of RECALL MAX.
        /// </summary>
        protected static void GetActionOptionsMemory(int index,
            out IList<ActionTag> actionTags, out int defaultActionValue, out string actionDescription)
        {
            actionTags = EmptyList;
            defaultActionValue = (int)StateTypes.Disable;
            actionDescription = string.Empty;

            switch (index)
            {
                case 1:
                    actionTags = MemoryDimmerOnList;
                    defaultActionValue = 31; // GOTO SCENE16
                    actionDescription = "Short Press 1:";
                    break;
                case 2:
                    actionTags = DimmerOffList;
                    defaultActionValue = (int)DaliActionCode.OFF;
                    actionDescription = "Short Press 2:";
                    break;
                case 3:
                    actionTags = DimmerUpList;
                    defaultActionValue = (int)DaliActionCode.UP;
                    actionDescription = "Long Press 1:";
                    break;
                case 4:
                    actionTags = DimmerDownList;
                    defaultActionValue = (int)DaliActionCode.DOWN;
                    actionDescription = "Long Press 2:";
                    break;
            }
        }

        /// <summary>
        /// Only indexes 1 and 2 carry options, and the second preselects INPUT_EVENT_COMPLETE
        /// rather than OFF. Every other index gets the empty list and the Disable default.
        /// </summary>
        protected static void GetActionOptionsMaintainedSensor(int index,
            out IList<ActionTag> actionTags, out int defaultActionValue)
        {
            actionTags = EmptyList;
            defaultActionValue = (int)StateTypes.Disable;

            switch (index)
            {
                case 1:
                    actionTags = FullList;
                    defaultActionValue = (int)DaliActionCode.RECALL_MAX;
                    break;
                case 2:
                    actionTags = FullList;
                    defaultActionValue = (int)DaliActionCode.INPUT_EVENT_COMPLETE;
                    break;
            }
        }

        /// <summary>
        /// Offers FullList for every index. Indexes 1 to 4 preselect RECALL MAX, OFF, UP and DOWN,
        /// and any other index keeps Disable. GetActionOptions reports this result as not
        /// configurable.
        /// </summary>
        protected static void GetActionOptionsRotary(int index,
            out IList<ActionTag> actionTags, out int defaultActionValue)
        {
            actionTags = FullList;
            defaultActionValue = (int)StateTypes.Disable;

            switch (index)
            {
                case 1:
                    defaultActionValue = (int)DaliActionCode.RECALL_MAX;
                    break;
                case 2:
                    defaultActionValue = (int)DaliActionCode.OFF;
                    break;
                case 3:
                    defaultActionValue = (int)DaliActionCode.UP;
                    break;
                case 4:
                    defaultActionValue = (int)DaliActionCode.DOWN;
                    break;
            }
        }
        #endregion
    }
}
