/*
 * Computes the Pearson correlation coefficient of two float series as (E[xy] − E[x]E[y]) /
 * sqrt(Var x · Var y). getCorrcoef calls getExpectation for both means and for the mean of the
 * element-wise products, then getVariance for each series. Variances divide by n, not n−1.
 */
using System;
using calvaLio.ChildFrm.V2VideoEdit;

namespace calvaLio.ChildFrm.V2VideoEdit
{
    class V2SyncVideoDSP
    {
        /// <summary>
        /// A length of 0 gives 0/0, i.e. NaN. A negative length shows a message box, then skips the
        /// loop and divides 0 by that length.
        /// </summary>
        private static float getExpectation(float[] tempData, int length)
        {
            if (length < 0)
            {
                System.Windows.MessageBox.Show("非法长度输入");
            }
            float Expectation = 0;
            for (int i = 0; i < length; i++)
            {
                Expectation = tempData[i] + Expectation;
            }
            Expectation = Expectation / length;
            return Expectation;
        }

        public static float getVariance(float Expectation, float[] tempData, int length)
        {
            float Variance = 0;
            for (int i = 0; i < length; i++)
            {
                Variance = ((tempData[i] - Expectation) * (tempData[i] - Expectation)) + Variance;
            }
            Variance = Variance / length;
            return Variance;
        }

        public static float getCorrcoef(float[] tempDataMain, int lengthMain, float[] tempDataSub, int lengthSub)
        {
            // Throws unless the two lengths are equal and each array is no longer than its given
            // length.
            if (!(tempDataMain.Length <= lengthMain && tempDataSub.Length <= lengthSub)
                  || !(lengthMain == lengthSub))
            {
                throw new Exception("长度不符合");
            }
            float[] multiplyComponent = new float[lengthMain];
            float mainExpectation = getExpectation(tempDataMain, lengthMain);
            float subExpectation = getExpectation(tempDataSub, lengthSub);
            for (int i = 0; i < lengthMain; i++)
            {
                multiplyComponent[i] = tempDataMain[i] * tempDataSub[i];
            }
            float conv = getExpectation(multiplyComponent, multiplyComponent.Length);
            float mainVariance = getVariance(mainExpectation, tempDataMain, tempDataMain.Length);
            float subVariance = getVariance(subExpectation, tempDataSub, tempDataSub.Length);
            // For x={1,2,3} and y={2,4,6}: the means are 2 and 4, and E[xy]=28/3, so the
            // covariance is 4/3. The variances are 2/3 and 8/3, whose product has square root 4/3,
            // giving 1. A constant series makes the denominator zero.
            float Corrcoef = (conv - (mainExpectation * subExpectation)) / (float)Math.Sqrt(mainVariance * subVariance);
            return Corrcoef;
        }
    }
}
