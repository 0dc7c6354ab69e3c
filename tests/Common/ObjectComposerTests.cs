/*
 * Checks that ObjectComposer fetches MEF exports from a given container, both by contract type and
 * by contract name.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Lorsalix.App.Common;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    [Collection("Static state")]
    public class ObjectComposerTests
    {
        [Export]
        public class Part { }

        /// <summary>
        /// Exported only under the contract name "special", so an unnamed request for Part never
        /// matches it.
        /// </summary>
        [Export("special", typeof(Part))]
        public class SpecialPart : Part { }

        [Fact]
        public void GetsPartsByTypeAndContractName()
        {
            var container = new CompositionContainer(new TypeCatalog(typeof(Part), typeof(SpecialPart)));
            var composer = new ObjectComposer(container);
            Assert.IsType<Part>(composer.Get<Part>());
            Assert.IsType<SpecialPart>(composer.Get<Part>("special"));
            // An unknown contract name gives null rather than an exception.
            Assert.Null(composer.Get<Part>("missing"));
        }
    }
}
