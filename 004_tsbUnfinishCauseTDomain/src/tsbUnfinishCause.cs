/*
 * Carries the same nine values as tsbUnfinishCauseDTO, in the domain namespace. Each property
 * stores and returns its backing field unchanged, with no validation, so a new instance holds 0
 * for the two ints and null elsewhere until set.
 */
using System;
namespace tsbUnfinishCauseT.Domain{
	/// <summary>
	/// Serializers that rely on this attribute persist the private fields, so renaming a field can
	/// change the serialized form.
	/// </summary>
	[Serializable]
	public class tsbUnfinishCause{
		    
		private int _tsbYear;
		private int _tsbUfCauseNo;
		private string _tsbUfCauseName;
		private string _tsbAliasNo;
		/// <summary>
		/// Both time fields are nullable, so callers should test HasValue before reading Value,
		/// which throws InvalidOperationException when empty.
		/// </summary>
		private DateTime ? _tsbCreateDTime;
		private string _tsbCreateUser;
		private DateTime ? _tsbModifyDTime;
		private string _tsbModifyUser;
		private string _tsbType;

		public int tsbYear{
			get{return _tsbYear;}
			set{_tsbYear=value;}
		}

		public int tsbUfCauseNo{
			get{return _tsbUfCauseNo;}
			set{_tsbUfCauseNo=value;}
		}

		public string tsbUfCauseName{
			get{return _tsbUfCauseName;}
			set{_tsbUfCauseName=value;}
		}

		public string tsbAliasNo{
			get{return _tsbAliasNo;}
			set{_tsbAliasNo=value;}
		}

		public DateTime ? tsbCreateDTime{
			get{return _tsbCreateDTime;}
			set{_tsbCreateDTime=value;}
		}

		public string tsbCreateUser{
			get{return _tsbCreateUser;}
			set{_tsbCreateUser=value;}
		}

		public DateTime ? tsbModifyDTime{
			get{return _tsbModifyDTime;}
			set{_tsbModifyDTime=value;}
		}

		public string tsbModifyUser{
			get{return _tsbModifyUser;}
			set{_tsbModifyUser=value;}
		}

		public string tsbType{
			get{return _tsbType;}
			set{_tsbType=value;}
		}
    }
}
