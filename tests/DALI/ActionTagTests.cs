/*
 * Pins ActionTag.GetActionOptions for a range of function types and indexes. Each case fixes the
 * option list, the default value, the description text and whether the action can be configured.
 */
using System.Collections.Generic;
using Lorsalix.App.DALI.Common;
using Xunit;

namespace Lorsalix.App.Tests.DALI
{
    public class ActionTagTests
    {
        /// <summary>
        /// Collects the four out values into one tuple, so a single assertion can compare them all.
        /// </summary>
        private static (IList<ActionTag> tags, int value, string text, bool configurable) Options(int functionType, int index)
        {
            ActionTag.GetActionOptions(functionType, index, out var tags, out var value, out var text, out var configurable);
            return (tags, value, text, configurable);
        }

        [Fact]
        public void DimmerShortPressRecallsMax()
        {
            var options = Options(2, 1);
            Assert.Same(ActionTag.DimmerOnList, options.tags);
            Assert.Equal(5, options.value);
            Assert.Equal("Short Press 1:", options.text);
            Assert.True(options.configurable);
        }

        [Fact]
        public void EachFunctionTypeHasItsListDefaultAndDescription()
        {
            Assert.Equal((ActionTag.FullList, 255, "Action 2:", true), Options(0, 2));
            Assert.Equal((ActionTag.FullList, 0, "Action 2:", true), Options(1, 2));
            Assert.Equal((ActionTag.DeviceTypeList, 255, "Action 3:", true), Options(1, 3));
            // For this function type, index 4 is described as Long Press 2, while the plain Action
            // texts keep the index number itself.
            Assert.Equal((ActionTag.DimmerDownList, 2, "Long Press 2:", true), Options(2, 4));
            Assert.Equal((ActionTag.MemoryDimmerOnList, 31, "Short Press 1:", true), Options(3, 1));
            Assert.Equal((ActionTag.EmptyList, 255, "Action 3:", true), Options(4, 3));
            Assert.Equal((ActionTag.FullList, 144, "Action 2:", true), Options(7, 2));
            // Function type 8 at index 4 is the only non-configurable case shown here.
            Assert.Equal((ActionTag.FullList, 2, "Action 4:", false), Options(8, 4));
            Assert.Equal((ActionTag.EmptyList, 255, "Action 1:", true), Options(5, 1));
        }
    }
}
