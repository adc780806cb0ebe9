/*
 * Computes output dimensions that fit the longest side to maxPixelDimension and keep the aspect
 * ratio.
 */
using System;

namespace teltaRo.Core.Common
{
    public static class MvxPictureDimensionHelper
    {
        public static void TargetWidthAndHeight(int maxPixelDimension, int currentWidth, int currentHeight, out int targetWidth, out int targetHeight)
            {
            var scaleRatio = 1.0;

            // Scale on the longest axis 
            if (currentWidth > currentHeight)
            {
                // For example, 4000x3000 with a maximum of 1000 gives a ratio of 0.25 and a target
                // of 1000x750.
                scaleRatio = (double)maxPixelDimension / currentWidth;
            }
            else
            {
                // Square images take this branch, so both sides become maxPixelDimension.
                scaleRatio = (double)maxPixelDimension / currentHeight;
            }

            targetWidth = (int)Math.Round(scaleRatio * currentWidth);
            targetHeight = (int)Math.Round(scaleRatio * currentHeight);
        }
    }
}
