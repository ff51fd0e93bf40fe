/*
 * Holds a controller's two movement axes and a boolean Speed flag.
 */
namespace AlvoLor.Input
{
    public class ControllerInput
    {
        public InputAxis MoveX { get; } = new InputAxis();
        public InputAxis MoveY { get; } = new InputAxis();
        public bool Speed { get; set; }
    }
}
