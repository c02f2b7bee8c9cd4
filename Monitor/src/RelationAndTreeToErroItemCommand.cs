using CIRData;

namespace Monitor
{
    /// <summary>
    /// Moves selection to the next job of the same flow that ended in error or failure, wrapping
    /// back to the first after the last, as RelationAndTreeToNextActiveCommand does for running
    /// jobs.
    /// </summary>
    public class RelationAndTreeToErroItemCommand : RelationAndTreeToNextActiveCommand
    {
        protected override bool IsWantedState(EJobRunState state)
        {
            return state == EJobRunState.jrsERR || state == EJobRunState.jrsFAILED;
        }
    }
}
