namespace Fingerprinting
{
    /// <summary> Auxiliary struct containing a similarity measurement between two profiles </summary>
    public struct ScoreVector
    {
        public double[] Components;
        public double Min;
        public double Max;
        public double Total;
    }
}
