/*
 * Builds the general configuration item. The constructor initializes the base item, then fills it
 * with the Taver group (3001), the reactive energy group, the imp group and the password group.
 * Each group is built the same way: an editor is created and filled, then registered with
 * AddEditor to get an ID. That ID is attached to a ConfigParametr whose read and write handlers
 * are static methods of other classes. Groups are added in the order they are built.
 */
using Zaltetra.Config;

namespace v1
{
	class CGeneralItem : ConfigItem
	{
		public CGeneralItem( int idItem, byte sectionType )
		{
			// Stays true unless both Init and InitGeneral return; if either throws, the finally
			// block disposes the half-built item and the exception still propagates to the caller.
			bool abnormallyTerminated = true;
			try 
			{
				Init( idItem, 252, 1, -1, 1, sectionType );
				InitGeneral();
				abnormallyTerminated = false;
			}
			finally
			{
				if ( abnormallyTerminated )
				{
					this.Dispose( true );
				}
			}
		}
		private void InitGeneral()
		{
			// Items keep insertion order, so item 0 is caption 3027 with value 1 and item 6 is
			// caption 3026 with value 60; the value is what is sent as text for the chosen item.
			OptionListEditor tavergroupEditor = new OptionListEditor();
			tavergroupEditor.AddItem( 3027, 1 );
			tavergroupEditor.AddItem( 3028, 3 );
			tavergroupEditor.AddItem( 3030, 5 );
			tavergroupEditor.AddItem( 3032, 10 );
			tavergroupEditor.AddItem( 3033, 15 );
			tavergroupEditor.AddItem( 3025, 30 );
			tavergroupEditor.AddItem( 3026, 60 );
			AddGroup( CreateTaverGroup( 3001, AddEditor( tavergroupEditor ) ) );

			OptionListEditor reactEditor = new OptionListEditor();
			// Adds captions 5301 to 5304 with values 0 to 3, so each caption is 5301 plus its
			// value.
			for ( byte index = 0; index < 4; ++index )
				reactEditor.AddItem( (5300 + 1) + index, index );
			AddGroup( CreateReactEnergyGroup( 5300, AddEditor( reactEditor ) ) );

			OptionListEditor impEditor = new OptionListEditor();
			byte index1 = 0;
			// index2 runs 1 then 0 and stops at -1, giving caption 5311 with value 1 and caption
			// 5312 with value 0.
			for ( sbyte index2 = 1; index2 > -1; index2 -= 1)
			{
				impEditor.AddItem( (5310 + 1) + index1, (byte)index2 );
				++index1;
			}
			AddGroup( CreateImpGroup( 5310, AddEditor( impEditor ) ) );

			// Minimum and maximum length are both 6.
			PasswordLengthEditor passEditor = new PasswordLengthEditor( 6, 6 );
			AddGroup( CreateGroupPassword( 653, AddEditor(passEditor) ));
		}
		private unsafe ConfigGroup CreateImpGroup( int CaptionID, int impEditor_ID )
		{
			ConfigGroup configGroup = new ConfigGroup( CaptionID );
			configGroup.AddValue( 251 );
			ConfigParametr parametr6 = new ConfigParametr( 5310, 2, -1, "04.00.06.FF" );
			parametr6.OnRead += new ConfigParametr.ExecuteValueHandler( ParametrImpOut.ReadValue );
			parametr6.OnWrite += new ConfigParametr.ExecuteValueHandler( ParametrImpOut.WriteValue );
			parametr6.AddEditor( impEditor_ID );
			configGroup.AddParametr( parametr6 );
			return configGroup;
		}
		private unsafe ConfigGroup CreateReactEnergyGroup( int CaptionID, int reactEditor_ID )
		{
			ConfigGroup configGroup = new ConfigGroup( CaptionID );
			configGroup.AddValue( 251 );
			ConfigParametr parametr5 = new ConfigParametr( 5300, 2, -1, "04.00.06.FF" );
			parametr5.OnRead += new ConfigParametr.ExecuteValueHandler( ParametrReactEnergy.ReadValue );
			parametr5.OnWrite += new ConfigParametr.ExecuteValueHandler( ParametrReactEnergy.WriteValue );
			parametr5.AddEditor( reactEditor_ID );
			configGroup.AddParametr( parametr5 );
			return configGroup;
		}
		/// <summary>
		/// Builds a group of two date parameters, 3060 and 3061, both read and written through
		/// DateParam; each gets its own operation object in its constructor and its own editor ID.
		/// </summary>
		private unsafe ConfigGroup CreateFixedGroup( int CaptionID, int EBiling, int EFixTime )
		{
			ConfigGroup configGroup = new ConfigGroup( CaptionID );
			configGroup.AddValue( 251 );
			ConfigParametr parametr1 = new ConfigParametr( 3060, 2, -1, "04.00.0B.01", new BilingDateOperation() );
			parametr1.OnRead += new ConfigParametr.ExecuteValueHandler( DateParam.ReadValue );
			parametr1.OnWrite += new ConfigParametr.ExecuteValueHandler( DateParam.WriteValue );
			parametr1.AddEditor( EBiling );
			ConfigParametr parametr2 = new ConfigParametr( 3061, 2, -1, "04.00.12.03", new DailyFreezingTimeOperation() );
			parametr2.OnRead += new ConfigParametr.ExecuteValueHandler( DateParam.ReadValue );
			parametr2.OnWrite += new ConfigParametr.ExecuteValueHandler( DateParam.WriteValue );
			parametr2.AddEditor( EFixTime );
			configGroup.AddParametr( parametr1 );
			configGroup.AddParametr( parametr2 );
			return configGroup;
		}
		private unsafe ConfigGroup CreateTaverGroup( int CaptionID, int ETaver )
		{
			ConfigGroup configGroup = new ConfigGroup( CaptionID );
			configGroup.AddValue( 251 );
			ConfigParametr parametr1 = new ConfigParametr( 3001, 2, -1, "06.80.00.04", 1 );
			parametr1.OnRead += new ConfigParametr.ExecuteValueHandler( IntParameter.ReadValue );
			parametr1.OnWrite += new ConfigParametr.ExecuteValueHandler( IntParameter.WriteValue );
			parametr1.AddEditor( ETaver );
			configGroup.AddParametr( parametr1 );
			return configGroup;
		}
		/// <summary>
		/// The three password parameters 651, 652 and 655 share one editor ID and have no OnRead
		/// handler. Each has only OnBeforeExecute through CWriteStringParametr.BeforeWrite and
		/// OnWrite through PasswordParameter.WriteValue, and they are added in that order.
		/// </summary>
		private unsafe ConfigGroup CreateGroupPassword(int CaptionID, int Editor)
		{
			ConfigGroup groupl6 = new ConfigGroup( CaptionID );
			groupl6.AddValue( 251 );
			ConfigParametr parametr1 = new ConfigParametr( 651, 1, -1 );
			parametr1.OnWrite += new ConfigParametr.ExecuteValueHandler( PasswordParameter.WriteValue );
			parametr1.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler( CWriteStringParametr.BeforeWrite );
			parametr1.AddEditor( Editor );
			ConfigParametr parametr2 = new ConfigParametr( 652, 1, -1 );
			parametr2.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler( CWriteStringParametr.BeforeWrite );
			parametr2.OnWrite += new ConfigParametr.ExecuteValueHandler( PasswordParameter.WriteValue );
			parametr2.AddEditor( Editor );
			ConfigParametr parametr3 = new ConfigParametr( 655, 1, -1 );
			parametr3.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler( CWriteStringParametr.BeforeWrite );
			parametr3.OnWrite += new ConfigParametr.ExecuteValueHandler( PasswordParameter.WriteValue );
			parametr3.AddEditor( Editor );
			groupl6.AddParametr( parametr1 );
			groupl6.AddParametr( parametr2 );
			groupl6.AddParametr( parametr3 );
			return groupl6;
		}
	}
}
