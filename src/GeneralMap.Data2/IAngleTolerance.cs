namespace GeneralMap.Data2
{
    /// <summary>
    /// How far from 90 degrees the corner between two straight edges may be and still count as a
    /// right angle.
    /// </summary>
    public interface IAngleTolerance
    {
        double Coef { get; set; }
        double InitAngleTolerance { get; set; }
        double StepSize { get; set; }

        /// <summary>
        /// The tolerance in degrees at a corner between sides of the given lengths.
        /// </summary>
        double GetTolerance(double side1, double side2);
    }
}
