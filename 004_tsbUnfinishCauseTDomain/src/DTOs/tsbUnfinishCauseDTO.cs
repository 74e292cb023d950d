/*
 * Holds one record of nine values (a year, a number, a name, an alias, creation and modification
 * times and users, and a type) behind get/set properties that store and return each value
 * unchanged, with no checks. Its fields match those of tsbUnfinishCause one for one.
 */
using System;
namespace tsbUnfinishCauseT.Domain.DTOs
{
	/// <summary>
	/// Marks the type for serializers that honour this attribute, which copy the private fields
	/// because they hold all of its state.
	/// </summary>
	[Serializable]
	public class tsbUnfinishCauseDTO
	{
		    
		private int _tsbYear;
		private int _tsbUfCauseNo;
		private string _tsbUfCauseName;
		private string _tsbAliasNo;
		/// <summary>
		/// Nullable, so an unset time stays null instead of DateTime.MinValue; a new instance
		/// starts with 0 in both int fields and null in the strings.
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
