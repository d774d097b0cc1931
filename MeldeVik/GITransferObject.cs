/*
 * Holds an XML node string with its transfer time, so GITransferObjectComparer can sort these
 * objects by time, placing nulls first.
 */
using System;
using System.ServiceProcess;
using System.Management.Instrumentation;
using System.Security.Cryptography;
using System.Xml.Schema;
using System.Security.Principal;
using System.Security.Permissions;
using System.Web;

namespace MeldeVik
{
	public class GITransferObject
	{
		public string m_strTransferXMLNode = "";
		/// <summary>
		/// The comparer's only sort key; equal times compare as 0.
		/// </summary>
		public System.DateTime m_dtFileTransferDateTime;

		public GITransferObject( string strTransferXMLNode, DateTime dtFileTransferDateTime )
		{
			m_strTransferXMLNode = strTransferXMLNode;
			m_dtFileTransferDateTime = dtFileTransferDateTime;
		}
	}
}
