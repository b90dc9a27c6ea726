/*
 * Holds a repointing model, a query string and a start and end index, all fixed at construction.
 * The getters hand these values back unchanged and compute or check nothing.
 */
namespace Miberia.Snow.PowerBIRepointing
{
    public class MQueryUnit
    {
        private readonly IPbiConnectionModel repointingModel;
        private readonly string originalQuery;
        /// <summary>
        /// Stored as given: nothing here checks that start is not after end or that either index
        /// falls within the query.
        /// </summary>
        private readonly int changeStart;
        private readonly int changeEnd;

        public MQueryUnit(IPbiConnectionModel repointingModel, string originalQuery, int changeStart, int changeEnd)
        {
            this.repointingModel = repointingModel;
            this.originalQuery = originalQuery;
            this.changeStart = changeStart;
            this.changeEnd = changeEnd;
        }

        /// <summary>
        /// Returns the same model instance as GetRepointingModel.
        /// </summary>
        public IPbiConnectionModel GetModel()
        {
            return repointingModel;
        }

        public int GetChangeStart()
        {
            return changeStart;
        }

        public int GetChangeEnd()
        {
            return changeEnd;
        }

        public string GetOriginalQuery()
        {
            return originalQuery;
        }

        public IPbiConnectionModel GetRepointingModel()
        {
            return repointingModel;
        }
    }
}
