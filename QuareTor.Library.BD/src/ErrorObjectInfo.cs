using System;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// Plain holder with public fields and no validation, so a null name or any id is stored as
	/// given.
	/// </summary>
	public class ErrorObjectInfo	{
		/// <summary>
		/// This overload leaves objBDID at the int default of 0.
		/// </summary>
		public ErrorObjectInfo( long id, QuareTor.Common.ObjectType type, string name)	{
			objID = id;
			objType = type;
			objName = name;
		}		///<summary>
		///	ErrorInfo Contructor
		///</summary>
		///<param name="id">
		///	Object's id
		///</param>
		///<param name="bdid">
		///	Object's bdid
		///</param>
		///<param name="type">
		///	Object's type
		///</param>
		///<param name="name">
		///	Object's name
		///</param>
		public ErrorObjectInfo( long id, int bdid, QuareTor.Common.ObjectType type, string name)	{
			// Sets the same fields as the three-argument overload, plus objBDID.
			objID = id;
			objType = type;
			objName = name;
			objBDID = bdid;
		}
		///<summary>
		///Object's id
		///</summary>
		public long objID;
		///<summary>
		///Object's type
		///</summary>
		public QuareTor.Common.ObjectType objType;
		///<summary>
		///Object's name
		///</summary>
		public string objName;
		///<summary>
		///Object's BDID
		///</summary>
		public int objBDID;
	}
}
