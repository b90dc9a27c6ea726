namespace Miberia.Snow.PowerBIRepointing
{
    // Base class for a power bi connection repointing model
    public class PbiBaseConnectionRepointingModel : PbiBaseRepointingModel, IPbiConnectionModel
    {
        /// <summary>
        /// Uses the base default of one variable binding.
        /// </summary>
        public PbiBaseConnectionRepointingModel(string sourceDbName, string variableNameFirstBinding)
            : base(sourceDbName, variableNameFirstBinding)
        {
        }
    }
}
