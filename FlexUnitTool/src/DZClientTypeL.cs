/*
 * Declares the DZClientTypeL class, which holds no state and has an empty constructor.
 */
using GalleRex.Elvivia;

namespace FlexUnitTool
{
    public class DZClientTypeL
    {
        public DZClientTypeL()
        {

        }
    }
}
