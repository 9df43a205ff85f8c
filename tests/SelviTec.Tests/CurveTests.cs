/*
 * Checks DuckFunction's curve, the Function formulas it is made of, and PeakFilter's weighting,
 * feedback, clamping and stability test. Each test builds its own object and reads values from it,
 * so no state is shared between them.
 */
using DuckerLibrary;
using Functions;
using Xunit;

namespace SelviTec.Tests
{
    /// <summary>
    /// The duck curve, its phase functions and the peak filter.
    /// </summary>
    public class CurveTests
    {
        [Fact]
        public void DuckCurveHoldsTheDuckLevelThenReleasesAndIsFullOutsideItsRange()
        {
            DuckFunction curve = new DuckFunction();
            // After DuckDefaults the curve is expected to read 0.1 at x 0.25 and full volume 1
            // outside its range, as at x -0.1 and x 1.5.
            curve.DuckDefaults();

            Assert.Equal(0.1f, curve.ValueAt(0.25f));
            Assert.Equal(1f, curve.ValueAt(1.5f));
            Assert.Equal(1f, curve.ValueAt(-0.1f));
            // The two InRange checks together demand 0.1 <= early <= late <= 1, so the release
            // between x 0.6 and 0.95 may only rise.
            float early = curve.ValueAt(0.6f), late = curve.ValueAt(0.95f);
            Assert.InRange(early, 0.1f, late);
            Assert.InRange(late, early, 1f);
        }

        [Fact]
        public void DuckCurveAttackRunsFromFullToTheDuckLevel()
        {
            DuckFunction curve = new DuckFunction();
            curve.DuckPercent = 0.2f;
            curve.AttackLength = 0.2f;
            curve.SustainLength = 0.4f;
            curve.ReleaseLength = 0.4f;

            // Attack 0.2, sustain 0.4 and release 0.4 add up to 1; AttackLength only has to read
            // back to five places.
            Assert.Equal(0.2f, curve.AttackLength, 5);
            // With the next line this demands ValueAt(0.02) >= ValueAt(0.18) >= 0.2, so the attack
            // falls from full toward the duck level.
            Assert.InRange(curve.ValueAt(0.02f), curve.ValueAt(0.18f), 1f);
            Assert.InRange(curve.ValueAt(0.18f), 0.2f, curve.ValueAt(0.02f));
            // x 0.4 lies inside the sustain, which runs from 0.2 to 0.6, so the value must equal
            // the duck level exactly.
            Assert.Equal(0.2f, curve.ValueAt(0.4f));
        }

        [Fact]
        public void PeakCurveDefaultsAreAStraightLine()
        {
            DuckFunction curve = new DuckFunction();
            curve.PeakDefaults();

            // PeakDefaults is expected to give the identity: 0.3 maps to 0.3 and 0.8 to 0.8.
            Assert.Equal(0.3f, curve.ValueAt(0.3f), 5);
            Assert.Equal(0.8f, curve.ValueAt(0.8f), 5);
        }

        [Fact]
        public void FunctionValueFollowsItsFormula()
        {
            // A Line from 1 to 0.2 gives their mean, 0.6, at x 0.5 and hits 0.2 exactly at x 1.
            Assert.Equal(0.6f, new Function(Function.Formula.Line, 1f, 0.2f, 10f).Value(0.5f), 5);
            Assert.Equal(0.2f, new Function(Function.Formula.Line, 1f, 0.2f, 10f).Value(1f));

            Function sine = new Function(Function.Formula.Sine, 0f, 1f, 1f);
            // The Sine from 0 to 1 is pinned at three points: 0.5 at the midpoint, about 0.052 at
            // x 0.25 and exactly 1 at x 1.
            Assert.Equal(0.5f, sine.Value(0.5f), 5);
            Assert.Equal(0.052f, sine.Value(0.25f), 3);
            Assert.Equal(1f, sine.Value(1f));

            Function onePerX = new Function(Function.Formula.onePerX, 1f, 0.05f, 1f);
            // onePerX from 1 to 0.05 has to match its start to two places, stay between its ends
            // in the middle and land exactly on 0.05.
            Assert.Equal(1f, onePerX.Value(0f), 2);
            Assert.InRange(onePerX.Value(0.5f), 0.05f, 1f);
            Assert.Equal(0.05f, onePerX.Value(1f));
        }

        [Fact]
        public void FunctionValueOfAFlatCurveIsItsEndAndOfAnUnknownFormulaZero()
        {
            // Equal start and end give that value back; the formula value 7, which no named member
            // is expected to hold here, gives 0.
            Assert.Equal(0.3f, new Function(Function.Formula.onePerX, 0.3f, 0.3f, 1f).Value(0.5f));
            Assert.Equal(0f, new Function((Function.Formula)7, 1f, 0.3f, 1f).Value(0.5f));
        }

        [Fact]
        public void FilterWeighsInputsAndFeedsBackOutputsWithinZeroToOne()
        {
            // Two input weights of 1 and no feedback divide the weighted sum by the total weight
            // 2: (1+0)/2 = 0.5, then (1+1)/2 = 1, then (0+1)/2 = 0.5.
            PeakFilter average = new PeakFilter(new float[] { 1, 1 }, new float[] { 0 });
            Assert.Equal(0.5f, average.Filter(1f));
            Assert.Equal(1f, average.Filter(1f));
            Assert.Equal(0.5f, average.Filter(0f));

            // The feedback weight is subtracted times the last output: 0.4, then 0 - (-0.5 × 0.4)
            // = 0.2, then 0.1.
            PeakFilter feedback = new PeakFilter(new float[] { 1 }, new float[] { -0.5f });
            Assert.Equal(0.4f, feedback.Filter(0.4f));
            Assert.Equal(0.2f, feedback.Filter(0f));
            Assert.Equal(0.1f, feedback.Filter(0f));

            // A third argument of 2 doubles the output, and the result is clamped to 0..1: 0.4
            // gives 0.8, 0.9 gives 1.8 and reads 1, -0.4 gives -0.8 and reads 0.
            PeakFilter doubled = new PeakFilter(new float[] { 1 }, new float[] { 0 }, 2);
            Assert.Equal(0.8f, doubled.Filter(0.4f));
            Assert.Equal(1f, doubled.Filter(0.9f));
            Assert.Equal(0f, doubled.Filter(-0.4f));
        }

        [Fact]
        public void FilterIsStableWhenEveryFeedbackRootIsInsideTheUnitCircle()
        {
            Assert.True(new PeakFilter().isStable());
            Assert.True(new PeakFilter(new float[] { 1 }, new float[] { 0, 0 }).isStable());
            Assert.True(new PeakFilter(new float[] { 1 }, new float[] { -0.5f }).isStable());
            // Feedback [1.5, 0.6] has complex roots of z² + 1.5z + 0.6 with |z|² = 0.6 < 1, so the
            // filter counts as stable.
            Assert.True(new PeakFilter(new float[] { 1 }, new float[] { 1.5f, 0.6f }).isStable());

            // -1.5 puts a root at 1.5. [1.9, 0.8] has real roots near -0.63 and -1.27. The 0.6
            // root would lie inside the circle, but it is reported unstable once the third
            // argument is 2.
            Assert.False(new PeakFilter(new float[] { 1 }, new float[] { -1.5f }).isStable());
            Assert.False(new PeakFilter(new float[] { 1 }, new float[] { 0.6f }, 2).isStable());
            Assert.False(new PeakFilter(new float[] { 1 }, new float[] { 1.9f, 0.8f }).isStable());
        }
    }
}
