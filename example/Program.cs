// Does vvvv's part: creates the node, gives its pins spreads, evaluates it once and prints the output.
// Usage: dotnet run --project example -- INTERACTIONS PROBABILITY x,y,z,w ...
using System;
using System.Globalization;
using System.Linq;
using VVVV.Nodes;
using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VMath;

// Invariant culture, so the decimal point is always '.' whatever the machine's locale.
CultureInfo inv = CultureInfo.InvariantCulture;
C3dMosaicNode node = new C3dMosaicNode();
Pins.Set(node, "Interactions", int.Parse(args[0], inv));
Pins.Set(node, "Probability", double.Parse(args[1], inv));
Spread<Vector4D> pattern = Pins.Set(node, "Pattern", args.Skip(2).Select(a =>
{
    double[] v = a.Split(',').Select(s => double.Parse(s, inv)).ToArray();
    return new Vector4D(v[0], v[1], v[2], v[3]);
}).ToArray());
// An empty output spread, which the node resizes and fills; this reference reads the result.
Spread<Vector4D> output = Pins.Set<Vector4D>(node, "Output");
node.Evaluate(pattern.SliceCount);
Console.WriteLine(output.SliceCount + " slices");
for (int i = 0; i < output.SliceCount; i++)
{
    Vector4D p = output[i];
    Console.WriteLine(string.Join(" ", new[] { p.x, p.y, p.z, p.w }.Select(d => d.ToString(inv))));
}
