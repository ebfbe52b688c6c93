using System;

namespace GeneralMap.Data2
{
    /// <summary>
    /// The tolerance grows with the shorter side up to Coef orthogonal edge lengths
    /// ("Inhibition" in the form), where it reaches InitAngleTolerance.
    /// </summary>
    public class RelationSide : IAngleTolerance
    {
        public double Coef { get; set; }
        public double InitAngleTolerance { get; set; }
        public double StepSize { get; set; }

        public double GetTolerance(double side1, double side2)
        {
            return InitAngleTolerance * Math.Min(1, Math.Min(side1, side2) / (Coef * StepSize));
        }
    }
}
