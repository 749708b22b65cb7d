/*
 * Common base for a platform request. Subclasses supply the URL, POST fields, response object and
 * response handling. This class holds the connection, a taken flag with its time, and a validity
 * check that needs the platform to be ready when login is required.
 */
using System;

namespace AssemblyCSharp
{
	public abstract class TakePlatformActionBase
	{
		public TakePlatformActionBase(IPlatformConnection connection)
		{
			Connection=connection;
		}
		protected IPlatformConnection Connection {
			get;
			private set;
		}
		public Object Tag{
			get;
			set;
		}

		public virtual bool IsPost{
			get{
				return true;
			}
		}
		private DateTime mTakenTime;
		public void Taken ()
		{
			IsTaken=true;
			// Until Taken is called, mTakenTime stays at DateTime.MinValue, so RequestElaspedTime
			// is the whole span since that value.
			mTakenTime=DateTime.UtcNow;
		}

		public bool IsTaken {
			get;
			private set;
		}

		public TimeSpan RequestElaspedTime {
			get {
				return DateTime.UtcNow- mTakenTime;
			}
		}



		public virtual bool RequiresLogin{
			get{
				return true;
			}
		}
		public virtual bool ParseErrors
		{
			get{
				return false;
			}
		}
		public bool IsValid 
		{get{

				// Actions that override RequiresLogin to false skip the readiness check and rely
				// only on IsDerivedValid.
				if(RequiresLogin && !Connection.IsPlatformReady)
				{return false;}
				return IsDerivedValid;
			}
		}
		protected abstract bool IsDerivedValid{get;}
		
		public abstract string  PlatformName{get;}

		public virtual bool ForceValidation
		{
			get{
				return false;
				
			}
		}
		public  abstract  string FormatUrl(string baseUrl,string toFormat,IPlatformConnection connection);
		public abstract bool FillPostForm(HttpEnabledConnection.PlatformRequest form,IPlatformConnection connection);

		public virtual void OnDone()
		{}

		public abstract string ActionName{
			get;
		}
		public abstract IJsonParsable CreateResponseObject();

		public abstract bool ProccessResponse(object result,string errors);

		public abstract bool ForceSecure{get;}
	}
}
