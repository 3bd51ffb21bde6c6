/*
 * Loads connection settings from an XML file and hands each one to the base proxy in a fixed
 * order. CreateProject reads and deletes the file, then calls the proxy setters one after another.
 * It stops at the first setter that returns false, logs the name of that setter and throws a
 * generic exception. CloseProject does no work and returns the proxy's success code. GetUnitName
 * returns a resource string.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using GalleRex.Elvivia;

namespace FlexUnitTool
{
	/// <summary>
	/// DZClientTypeR class for communication an unit (Type-R)
	/// </summary>
	public class DZClientTypeR : CDZClientLibTypeRProxy
	{
		/// <summary>
		/// This is a relative path, so it resolves against the process's current working directory.
		/// </summary>
		private readonly string CONNECTION_DATA_XML = @".\ConnectionData.xml";
		private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Open the projects and connect to unit.
		/// </summary>
		public uint CreateProject()
		{
			ST_CNCTDATA_FILE connectionData;
			try
			{
				XmlSerializer ser = new XmlSerializer(typeof(ST_CNCTDATA_FILE));
				// DTDs are rejected and no resolver is set, so the reader does not fetch external
				// entities.
				XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
				using (var reader = new FileStream(CONNECTION_DATA_XML, FileMode.Open))
				using (var xmlReader = XmlReader.Create(reader, settings))
					connectionData = (ST_CNCTDATA_FILE)ser.Deserialize(xmlReader);

				// The file is deleted only after it deserializes without error, so a second call
				// finds no file and throws.
				File.Delete(CONNECTION_DATA_XML);
			}
			catch (Exception e)
			{
				Logger.Error(e.Message);
				// Only the message of the first exception is logged; the new exception carries no
				// inner exception.
				throw new Exception(Properties.Resources.DZClientlib_ConnectionData_Failed);
			}

			bool result;
			// The last three setters take this by ref, but its final value is never read.
			int operateTestKind = 0;

			result = base.SetCpuTypeString(connectionData.szCpuTypeString);
			if (!result)
			{
				Logger.Error(string.Format(Properties.Resources.ConnectionData_API_Failed, "SetCpuTypeString"));
				throw new Exception(Properties.Resources.DZClientlib_ConnectionData_Failed);
			}

			result = base.SetUsbSupportedFlg(connectionData.bUSBSpt);
			if (!result)
			{
				Logger.Error(string.Format(Properties.Resources.ConnectionData_API_Failed, "SetUsbSupportedFlg"));
				throw new Exception(Properties.Resources.DZClientlib_ConnectionData_Failed);
			}

			result = base.SetConnectionData(connectionData.stCnctData, ref operateTestKind);
			if (!result)
			{
				Logger.Error(string.Format(Properties.Resources.ConnectionData_API_Failed, "SetConnectionData"));
				throw new Exception(Properties.Resources.DZClientlib_ConnectionData_Failed);
			}

			result = base.SetRetryCount(connectionData.lRCount, ref operateTestKind);
			if (!result)
			{
				Logger.Error(string.Format(Properties.Resources.ConnectionData_API_Failed, "SetRetryCount"));
				throw new Exception(Properties.Resources.DZClientlib_ConnectionData_Failed);
			}

			result = base.SetTranferSettingInformatin(connectionData.bDataList, ref operateTestKind);
			if (!result)
			{
				Logger.Error(string.Format(Properties.Resources.ConnectionData_API_Failed, "SetTranferSettingInformatin"));
				throw new Exception(Properties.Resources.DZClientlib_ConnectionData_Failed);
			}

			// The method reaches this line only when all five setters succeed; any failure has
			// already thrown.
			return CDZClientLibTypeRProxy.Success;
		}

		public uint CloseProject()
		{
			return CDZClientLibTypeRProxy.Success;
		}

		public string GetUnitName()
		{
			return Properties.Resources.UnitNameTypeR;
		}

		/// <summary>
		/// XmlSerializer fills these public fields from child elements whose names match the field
		/// names.
		/// </summary>
		public struct ST_CNCTDATA_FILE
		{
			public string szCpuTypeString;
			public bool bUSBSpt;
			public ST_CNCTDATA stCnctData;
			public int lRCount;
			public Byte[] bDataList;
		}
	}
}
