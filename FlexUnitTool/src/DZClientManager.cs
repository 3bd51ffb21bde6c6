using System;
using GalleRex.Elvivia;

namespace FlexUnitTool
{
    /// <summary>
    /// The one client the program reaches the unit through (Type-R), made at start-up by
    /// MainFrame.LoadForm and disposed when the main window closes.
    /// </summary>
    public class DZClientManager : IDisposable
    {
        public static readonly uint Success = CDZClientLibTypeRProxy.Success;
        public static readonly uint Error = CDZClientLibTypeRProxy.Error;

        private static DZClientManager mInstance;
        private readonly DZClientTypeR mClient = new DZClientTypeR();

        /// <summary>
        /// The instance, made on the first call with a mode; APP_MODE_NONE only asks for the
        /// existing one (null before start-up made it).
        /// </summary>
        public static DZClientManager GetInstance(ApplicationMode mode)
        {
            if ((mInstance == null) && (mode != ApplicationMode.APP_MODE_NONE))
            {
                mInstance = new DZClientManager();
            }
            return mInstance;
        }

        /// <summary>The unit's device operations.</summary>
        public GalleRex.Elvivia.IDZClientLibProxy Client
        {
            get { return mClient; }
        }

        /// <summary>Takes the connection the host left in ConnectionData.xml.</summary>
        public uint CreateProject()
        {
            return mClient.CreateProject();
        }

        public string GetUnitName()
        {
            return mClient.GetUnitName();
        }

        public void Dispose()
        {
            mClient.CloseProject();
            mClient.Dispose();
            mInstance = null;
        }
    }
}
