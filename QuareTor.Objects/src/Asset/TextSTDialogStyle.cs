using System;
using System.Collections;

using QuareTor.Resource;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// TextSTDialogStyle class.
	/// </summary>
	[Serializable()]
	public class TextSTDialogStyle : GraphAsset.DataAsset
	{
		/// <summary>
		/// Flag for Player style.
		/// </summary>
		private PlayerStyleFlagType			m_bPlayerStyleFlag = PlayerStyleFlagType.ProhibitPlayerOwnStyle;
		/// <summary>
		/// List of RegionStyle.
		/// </summary>
		private ArrayList					m_bRegionStyles = new ArrayList();
		/// <summary>
		/// Reference to the Palette.
		/// </summary>
		private TextSTPalette				m_bPalette = null;


		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="lID">ID of Asset</param>
		/// <param name="strName">Name of Asset</param>
		public TextSTDialogStyle(long lID, string strName) : base(lID, strName)
		{
			this.ObjectType = QuareTor.Common.ObjectType.TextSTDialogStyle;
		}

		/// <summary>
		/// TextSTPaletteへの参照を保持
		/// </summary>
		public TextSTPalette Palette
		{
			get
			{
				return m_bPalette;
			}
			set
			{
				m_bPalette = value;
			}
		}

		/// <summary>
		/// Gets and sets the player style flag.
		/// </summary>
		public PlayerStyleFlagType PlayerStyleFlag
		{
			get
			{
				return m_bPlayerStyleFlag;
			}
			set
			{
				m_bPlayerStyleFlag = value;
			}
		}
		/// <summary>
		/// RegionStyleのリストを保持
		/// </summary>
		public ArrayList RegionStyles
		{
			get
			{
				return m_bRegionStyles;
			}
			set
			{
				// A null list is refused so the count check and the add and remove helpers can
				// always dereference it.
				if( null == value )
				{
					throw new InvalidDataException( MessageResourceAccessor.GetMessage( "InvalidData_CanNotBeNull" ) );
				}
				m_bRegionStyles = value;
			}
		}


		/// <summary>
		/// Check full for Region Style.
		/// </summary>
		/// <returns>true : ok / false : error</returns>
		public bool CheckFullRegionStyle()
		{
			// Check maximum num
			if( 60 <= m_bRegionStyles.Count )
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Throw exception for full Region Style.
		/// </summary>
		public void ThrowMaxOverExceptionRegionStyle()
		{
			// Throw exception
			throw new MaxOverException( string.Format( MessageResourceAccessor.GetMessage( "OverMax_RegionStyleIsMaximumNumber" ), 60 ) );
		}


		/// <summary>
		/// Remove the RegionStyle by asset id from the list.
		/// </summary>
		/// <param name="lID">Asset ID</param>
		/// <returns>true : exist / false : not exist</returns>
		public bool RemoveRegionStyleByAssetID( long lID )
		{
			// A true result means an entry with that ID was found and removed.
			return( GraphAsset.SortByAsset.RemoveItemByAssetID( lID, m_bRegionStyles ) );
		}

		/// <summary>
		/// Create the new RegionStyle and add the list.
		/// </summary>
		/// <param name="lID">ID</param>
		/// <param name="strName">Name</param>
		/// <returns>true : ok / false : error</returns>
		public bool CreateRegionStyle( long lID, string strName )
		{
			// Check maximum num
			if( !CheckFullRegionStyle() )
			{
				ThrowMaxOverExceptionRegionStyle();
			}

			// Create
			TextSTRegionStyle newRegion = new TextSTRegionStyle( lID, strName );
			m_bRegionStyles.Add( newRegion );
			return true;
		}

		/// <summary>
		/// Add the RegionStyle to the last position of the list.
		/// </summary>
		/// <param name="regStyle">RegionStyle</param>
		/// <returns>true : ok / false : error</returns>
		public bool AddRegionStyle( TextSTRegionStyle regStyle )
		{
			if( null == regStyle )
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage( "InvalidData_MustNotBeNullData" ) );
			}

			// Check maximum num
			if( !CheckFullRegionStyle() )
			{
				ThrowMaxOverExceptionRegionStyle();
			}

			// Add
			m_bRegionStyles.Add( regStyle );
			return true;
		}

		/// <summary>
		/// Insert the RegionStyle to the specified position of the list.
		/// </summary>
		/// <param name="nPos">Position of the list( 0 base )</param>
		/// <param name="regStyle">RegionStyle</param>
		/// <returns>true : ok / false : error</returns>
		public bool InsertRegionStyle( int nPos, TextSTRegionStyle regStyle )
		{
			if( null == regStyle )
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage( "InvalidData_MustNotBeNullData" ) );
			}
			// The position is checked before the capacity. A bad index on a full list reports the
			// index error, not the limit.
			if( nPos < 0 || nPos > m_bRegionStyles.Count )
			{
				throw new OutOfRangeException( string.Format(MessageResourceAccessor.GetMessage( "OutOfRange_0_MAX_ERRVALUE" ),m_bRegionStyles.Count,nPos) );
			}

			// Check maximum num
			if( !CheckFullRegionStyle() )
			{
				ThrowMaxOverExceptionRegionStyle();
			}

			// Insert
			m_bRegionStyles.Insert( nPos, regStyle );
			return true;
		}

		/// <summary>
		/// Remove the instance by the specified position from the list.
		/// </summary>
		/// <param name="nPos">Position of the list( 0 base )</param>
		/// <returns>true : ok / false : error</returns>
		public bool RemoveRegionStyle( int nPos )
		{
			if( nPos < 0 || nPos > m_bRegionStyles.Count - 1 )
			{
				// Valid positions are 0..Count-1; on an empty list every position throws.
				throw new OutOfRangeException( string.Format(MessageResourceAccessor.GetMessage( "OutOfRange_0_MAX_ERRVALUE" ),m_bRegionStyles.Count - 1,nPos) );
			}

			// Remove
			m_bRegionStyles.RemoveAt( nPos );
			return true;
		}

		/// <summary>
		/// Remove all the instance from the list.
		/// </summary>
		/// <returns>true : ok / false : error</returns>
		public bool ClearRegionStyles()
		{
			// Clear
			m_bRegionStyles.Clear();
			return true;
		}
	}
}
