/*
 * Wraps any angle in degrees into the range above -180 up to 180, so 270 gives -90 and -540 gives
 * 180.
 */
namespace AlvoLor.Tools
{
    public static class AngleTools
    {
        public static float SignAngle(float angle)
        {
            angle %= 360;
            if (angle > 180)
            {
                angle -= 360;
            }
            else if (angle <= -180)
            {
                angle += 360;
            }
            return angle;
        }
    }
}
