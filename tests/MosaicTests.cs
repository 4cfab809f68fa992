/*
 * Tests the mosaic node by wiring its pins the way the host does: the Evaluate helper gives each
 * input a fresh spread, puts an Output spread in place before evaluating, and returns it so the
 * assertions read what the node wrote.
 */
using VVVV.Nodes;
using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VMath;
using Xunit;

namespace Mosaic.Tests
{
    public class MosaicTests
    {
        static readonly Vector4D[] pattern = { new Vector4D(0.5, 0.5, 0, 0.5), new Vector4D(-0.5, -0.5, 0, 0.5) };

        static Spread<Vector4D> Evaluate(C3dMosaicNode node, int interactions, double probability, params Vector4D[] slices)
        {
            Pins.Set(node, "Interactions", interactions);
            Pins.Set(node, "Probability", probability);
            Pins.Set(node, "Pattern", slices);
            // Set before Evaluate so the returned spread is the one in the node's Output field
            // while it runs.
            Spread<Vector4D> output = Pins.Set<Vector4D>(node, "Output");
            node.Evaluate(slices.Length);
            return output;
        }

        [Fact]
        public void GrowsEachPointByThePatternForEachInteraction()
        {
            Spread<Vector4D> output = Evaluate(new C3dMosaicNode(), 2, 1, pattern);
            Assert.Equal(4, output.SliceCount);
            Assert.Equal(new Vector4D(0.75, 0.75, 0, 0.25), output[0]);
            Assert.Equal(new Vector4D(-0.75, -0.75, 0, 0.25), output[3]);
        }

        [Fact]
        public void LeavesPassThroughUnchanged()
        {
            // With probability 0 the test expects the two pattern points back unchanged, even with
            // three interactions.
            Spread<Vector4D> output = Evaluate(new C3dMosaicNode(), 3, 0, pattern);
            Assert.Equal(2, output.SliceCount);
            Assert.Equal(pattern, new[] { output[0], output[1] });
        }

        [Fact]
        public void EmptyPatternKeepsTheEarlierOutput()
        {
            C3dMosaicNode node = new C3dMosaicNode();
            Spread<Vector4D> output = Evaluate(node, 2, 1, pattern);
            // Only Pattern is replaced, so output still refers to the first run's spread, and the
            // asserts expect its four slices untouched.
            Pins.Set<Vector4D>(node, "Pattern");
            node.Evaluate(0);
            Assert.Equal(4, output.SliceCount);
            Assert.Equal(new Vector4D(0.75, 0.75, 0, 0.25), output[0]);
        }
    }
}
