/*
 * Builds a 3D fractal point set by repeatedly replacing each expandable point with a scaled,
 * offset copy of an input pattern. Evaluate reads the pins, resets the shared depth counter and
 * probability, then seeds one root point at the origin and hands it to Iteration. Iteration
 * expands one level per call and calls itself until the counter runs out. Each point's w holds its
 * scale, and every child randomly either keeps expanding or becomes a fixed leaf.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VColor;
using VVVV.Utils.VMath;
namespace VVVV.Nodes
{
    #region PluginInfo
    [PluginInfo(Name = "Mosaic", Category = "3d", Author = "plugin_author", Tags = "fractal,3d", Help = "Fractal mosaic 3d")]
    #endregion PluginInfo
    public class C3dMosaicNode : IPluginEvaluate
    {
        /// <summary>
        /// Levels still to expand. Evaluate must reset it before calling Iteration, which
        /// decrements it once per level.
        /// </summary>
        int recurse;

        #region fields & pins
        [Input("Pattern ")]
        private IDiffSpread<Vector4D> FInput;
        [Input("Probability", IsSingle = true, DefaultValue = 1, MinValue = 0, MaxValue = 1, StepSize = 0.01)]
        private IDiffSpread<double> FProbability;
        [Input("Interactions", IsSingle = true, DefaultValue = 1, MinValue = 1, StepSize = 1, AsInt = true)]
        private IDiffSpread<int> FInteractions;
        [Output("Output ")]
        private ISpread<Vector4D> FOutput;
        [Import()]
        private VVVV.Core.Logging.ILogger FLogger;
        double probability = 1;
        Random random = new Random();
        #endregion fields & pins
        /// <summary>
        /// Expands one level and recurses. The points and isleafIn lists must have the same length,
        /// and the output flag list is kept index-aligned with arrOut for the next level.
        /// </summary>
        protected List<Vector4D> Iteration(List<Vector4D> points, List<Vector4D> pattern, List<bool> isleafIn)
        {
            try
            {
                List<Vector4D> arrOut = new List<Vector4D>();
                List<bool> arrOutIsleaf = new List<bool>();
                for (int i = 0; i < points.Count; i++)
                {
                    // Leaves are copied unchanged into later levels.
                    if (isleafIn[i])
                    {
                        arrOut.Add(points[i]);
                        arrOutIsleaf.Add(true);
                    }
                    else
                    {
                        for (int j = 0; j < pattern.Count; j++)
                        {
                            // With parent (0,0,0,1) and pattern (1,0,0,0.5), the child is
                            // (1,0,0,0.5); the same pattern applied to that child gives
                            // (1.5,0,0,0.25).
                            arrOut.Add(new Vector4D(points[i].x + pattern[j].x * points[i].w,
                                points[i].y + pattern[j].y * points[i].w,
                                points[i].z + pattern[j].z * points[i].w,
                                points[i].w * pattern[j].w));
                            // NextDouble returns a value in [0,1). A probability of 1 keeps every
                            // child expandable, so n pattern slices yield n^levels points, while 0
                            // makes every child a leaf.
                            if (random.NextDouble() < probability)
                            {
                                arrOutIsleaf.Add(false); //not a leaf - recursion
                            }
                            else
                            {
                                arrOutIsleaf.Add(true); //a leaf - stop
                            }
                        }
                    }
                }

                recurse--;
                // At least one level is always produced, even when recurse starts at 1.
                if (recurse > 0)
                {
                    arrOut = Iteration(arrOut, pattern, arrOutIsleaf);
                }
                return arrOut;
            }
            catch (Exception)
            {
                // A failure at any depth propagates null to Evaluate.
                return null;
            }
        }


        //called when data for any output pin is requested
        public void Evaluate(int SpreadMax)
        {
            // Recomputing only on a change keeps the random result stable between frames.
            if (FInteractions.IsChanged || FInput.IsChanged || FProbability.IsChanged)
            {
                if (FInput.SliceCount == 0)
                {
                    return;
                }
                List<Vector4D> inputPattern = new List<Vector4D>();
                for (int i = 0; i < FInput.SliceCount; i++)
                {
                    inputPattern.Add(FInput[i]);
                }
                recurse = FInteractions[0];
                probability = FProbability[0];

                List<Vector4D> starter = new List<Vector4D>();
                // The root has scale 1 and is not a leaf, so the first level always expands into
                // the raw pattern.
                starter.Add(new Vector4D(0, 0, 0, 1));
                List<bool> isleafList = new List<bool>();
                isleafList.Add(false);
                List<Vector4D> arrOut = Iteration(starter, inputPattern, isleafList);
                // On failure, or with an empty pattern, the output keeps its previous slices.
                if (arrOut == null)
                {
                    return;

                }
                FOutput.SliceCount = arrOut.Count;
                for (int i = 0; i < arrOut.Count; i++)
                {
                    FOutput[i] = arrOut[i];
                }


            }
        }
    }
}
