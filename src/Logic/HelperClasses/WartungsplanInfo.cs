/*
 * Holds the IDs of the current maintenance plan and of the task being worked on. Both start at 0
 * and keep whatever was last set, with no range checks.
 */
using Stoercode.API;

namespace Stoercode.Logic.HelperClasses
{
    public class WartungsplanInfo : IWartungsplanInfo
    {

        /// <summary>
        /// These are plain per-instance fields, so only code holding this same instance sees the
        /// values that were set.
        /// </summary>
        private int _id;
        private int _actualTaskID;

        public int GetWartungsplanId()
        {
            return _id;
        }

        public void SetWartungsplanId(int wartungsplanId)
        {
            _id = wartungsplanId;
        }

        public int GetActualTaskID()
        {
            return _actualTaskID;
        }

        public void SetActualTaskID(int actualTaskID)
        {
            _actualTaskID = actualTaskID;
        }
    }
}
