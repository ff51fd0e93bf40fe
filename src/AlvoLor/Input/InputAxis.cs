/*
 * A single settable float holding one input axis's value.
 */
namespace AlvoLor.Input
{
    public class InputAxis
    {
        public float Value { get; set; }
    }
}
