using System;
using System.Management.Instrumentation;
using System.Collections;

namespace MeldeVik
{
	/// <summary>
	/// Orders transfer items by scheduled time, earliest first; null items sort before any item.
	/// Every non-null argument must be a GITransferObject or the cast throws.
	/// </summary>
	public class GITransferObjectComparer : IComparer
	{
		public int Compare(Object object1, Object object2) 
		{
			GITransferObject oMeldeVikObject1;
			GITransferObject oMeldeVikObject2;
			oMeldeVikObject1 = (GITransferObject)object1;
			oMeldeVikObject2 = (GITransferObject)object2;

			if( oMeldeVikObject1 == null && oMeldeVikObject2 == null )
				return 0;
			
			if( oMeldeVikObject1 == null )
				return -1;

			if( oMeldeVikObject2 == null )
				return 1;

			if( oMeldeVikObject1.m_dtFileTransferDateTime < oMeldeVikObject2.m_dtFileTransferDateTime )
				return -1;
			
			if( oMeldeVikObject1.m_dtFileTransferDateTime == oMeldeVikObject2.m_dtFileTransferDateTime )
				return 0;

			return 1;
		}
	}

	/// <summary>
	/// Published as a management event for monitoring tools; only public fields are exposed as
	/// event properties.
	/// </summary>
	public class MeldeVikStatus : BaseEvent  
	{
		// Properties exposed must be defined as public fields
		public int progresspercentage;
		public long total;
		public long value;
		public long size;
		public long currentfileprogress;
		public long color;
		public long type;
		public int flash;
		public string patientinfo = "";
	}
}

namespace MeldeVik
{
	/// <summary>
	/// How a MeldeVikStatus event is shown: a progress bar, a counter, or a countdown.
	/// </summary>
	public enum eTimerType
	{
		Progress,
		VisualCounter,
		FiniteCountdown
	}

	/// <summary>
	/// Colour of the transfer indicator that a MeldeVikStatus event sets.
	/// </summary>
	public enum eTimerColor
	{
		None,
		Green,
		Red,
		Flashing
	}
}
