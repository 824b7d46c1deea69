/*
 * Holds an integer value together with the index of the current step.
 */
namespace RenroTec.Controls
{
    public struct Position
    {
        public int Value { get; set; }
        public int CurrentStepIndex { get; set; }
    }
}
