/*
 * Shows a modal dialog for viewing and editing a fixed set of 62 player status registers, held in
 * a Hashtable keyed by register number. A nested table fixes each register's number, name and
 * default, and its positions are also the row indices of the DataTable behind the grid. So a grid
 * row, a table index and a snapshot array slot all refer to the same register. Callers fill the
 * registers through the PSRs property or SetDefaultPSRs, then call ShowPSRDialog. It copies the
 * current values into the grid and into a snapshot, shows the form, and restores the snapshot
 * unless OK parsed every entered value. OK writes parsed hex input back into the Hashtable, and
 * Return to Default resets it and refreshes the grid.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Data;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// PSRSetting
	/// </summary>
	public class PSR : System.Windows.Forms.Form
	{
		public PSR()
		{
			//
			// Required for Windows Form Designer support
			//
						m_PSR_DB	 	   = new UInt32[NUMBER_OF_PSRS];
						// m_PSRTable has to exist before SetUp runs, because MakeDataSet builds
						// one grid row from each table entry.
						m_PSRTable		   = new PSRTable();

			InitializeComponent();
						
						// SetUp must come after InitializeComponent, since it binds and styles
						// m_PSR_DataGrid, which InitializeComponent creates.
						SetUp();
		}

		/// <summary>
		/// Every loop in the class runs over this count, so it must equal the number of entries in
		/// PSRTable's m_tbl, which is 62; positions run 0 to 61, while register numbers have gaps
		/// and reach 111.
		/// </summary>
		public const int NUMBER_OF_PSRS = 62;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		protected System.Windows.Forms.Button button3;
		private System.Windows.Forms.DataGrid m_PSR_DataGrid;
		private System.Data.DataSet	   m_PSR_DataSet;
		private System.Data.DataTable	 m_tPSRs;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Identify that it's the first Loading.
		/// </summary>
		private bool					 m_isFirstLoad = true;
		/// <summary>
		/// Set when OK accepts every row; otherwise closing restores the snapshot.
		/// </summary>
		private bool					 m_isConfirmed = false;
		private PSRTable					 m_PSRTable = null;

		/// <summary>
		/// Current register values, keyed by boxed int register number and holding boxed UInt32
		/// values; the grid code unboxes both, so entries placed here must keep those types.
		/// </summary>
		protected Hashtable				 m_PSR = null;
		/// <summary>
		/// Indexed by table position, not by register number; in this class only
		/// SetDefaultPSRs(true) writes it.
		/// </summary>
		protected UInt32[]				 m_PSR_DB = null;
		/// <summary>
		/// Per-position copy of m_PSR taken by ShowPSRDialog each time it opens; Cancel and an
		/// unconfirmed close copy it back into m_PSR.
		/// </summary>
		protected UInt32[]				 m_PSR_InitDisp = null;

		public Hashtable PSRs
		{
			get
			{
				return m_PSR;
			}

			// Rebuilds the Hashtable with exactly one entry per table register. A value supplied
			// under that int key is kept, any other register gets its default, and keys not in the
			// table are dropped. For example, passing {3: 2u} gives register 3 the value 2 and the
			// other 61 registers their defaults; passing null gives all defaults.
			set
			{
				Hashtable psrs = value;

				m_PSR = new Hashtable();

				for(int i=0;i<NUMBER_OF_PSRS;i++)
				{
					PSRItem item = m_PSRTable[i];

					if(psrs != null && psrs.Contains(item.number))
					{
						m_PSR.Add(item.number, psrs[item.number]);
					}
					else
					{
						m_PSR.Add(item.number, item.defaultValue);
					}
				}
			}
		}


		/// <summary>
		/// Set default PSR values.
		/// </summary>
		/// <params name="isDBValue">Reflect returning value to DB value when returning to default values.</params>
		public void SetDefaultPSRs(Boolean isDBValue)
		{
			// Create hash table.
			m_PSR = new Hashtable();

			// Builds a fresh table of defaults in table order; when isDBValue is true, each
			// default is also stored at the matching position of m_PSR_DB.
			for(int i=0;i<NUMBER_OF_PSRS;i++)
			{
				PSRItem item = m_PSRTable[i];
				m_PSR.Add(item.number, item.defaultValue);
				if(isDBValue)
				{
					m_PSR_DB[i] = item.defaultValue;
				}
			}
		}



		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
						this.button1				= new System.Windows.Forms.Button();
						this.button2				= new System.Windows.Forms.Button();
						this.m_PSR_DataGrid			= new System.Windows.Forms.DataGrid();
			this.button3 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_PSR_DataGrid)).BeginInit();
						this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(264, 272);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 22);
			this.button1.TabIndex = 0;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(360, 272);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(80, 22);
			this.button2.TabIndex = 1;
			this.button2.Text = "Cancel";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// m_PSR_DataGrid
			// 
			this.m_PSR_DataGrid.CaptionText = "Player Status Registers (PSRs)";
			this.m_PSR_DataGrid.DataMember = "";
			this.m_PSR_DataGrid.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_PSR_DataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_PSR_DataGrid.Location = new System.Drawing.Point(0, 0);
			this.m_PSR_DataGrid.Name = "m_PSR_DataGrid";
			this.m_PSR_DataGrid.Size = new System.Drawing.Size(466, 264);
			this.m_PSR_DataGrid.TabIndex = 2;
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(24, 272);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(160, 24);
			this.button3.TabIndex = 3;
			this.button3.Text = "Return to Default";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// PSR
			// 
			this.AcceptButton = this.button1;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(466, 304);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.m_PSR_DataGrid);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PSR";
			this.ShowInTaskbar = false;
			this.Text = "PSR Setting Dialog";
			this.Load += new System.EventHandler(this.PSRDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_PSR_DataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Constractor.

		#region Initialize.
		/// <summary>
		/// InitialSetUp.
		/// </summary>
		private void SetUp()
		{
			MakeDataSet();
						m_PSR_DataGrid.SetDataBinding(m_PSR_DataSet, "PSRs");
		}
		
		/// <summary>
		/// Make a DataSet.
		/// </summary>
		private void MakeDataSet()
		{
			m_PSR_DataSet = new DataSet("m_PSR_DataSet");
						m_tPSRs		  = new DataTable("PSRs");
						
						// ID and CurValue are typed so the grid can apply the numeric formats
						// below. NewValue keeps the default string type, so whatever the user
						// types is stored as text and parsed later by the OK handler.
						DataColumn dataCol_ID			 = new DataColumn("ID", typeof(Int32));
						DataColumn dataCol_Name			 = new DataColumn("Name");
						DataColumn dataCol_CurValue		 = new DataColumn("CurValue", typeof(UInt32));
						DataColumn dataCol_NewValue		 = new DataColumn("NewValue");

			m_tPSRs.Columns.Add(dataCol_ID				);
			m_tPSRs.Columns.Add(dataCol_Name			);
			m_tPSRs.Columns.Add(dataCol_CurValue		);
			m_tPSRs.Columns.Add(dataCol_NewValue		);

			//Add DataTable to m_PSR_DataSet.
			m_PSR_DataSet.Tables.Add(m_tPSRs);

						DataRow dataRow;

			// Rows are added in table order, so row i describes m_PSRTable[i]; ShowPSRDialog,
			// InitRows and the OK handler rely on this to move between rows and register numbers.
			for(int i=0;i<NUMBER_OF_PSRS;i++)
			{
								dataRow = m_tPSRs.NewRow();
								PSRItem psrItem = m_PSRTable[i];
								dataRow["ID"]   = psrItem.number;
								m_tPSRs.Rows.Add(dataRow);
								m_tPSRs.Rows[i]["Name"]	 = psrItem.name;
			}

			
			DataGridTableStyle tableStyle	= new DataGridTableStyle();
			tableStyle.MappingName			= "PSRs";

			tableStyle.AlternatingBackColor = System.Drawing.Color.LightGray;
			tableStyle.AllowSorting			= false;

			DataGridTextBoxColumn TC0		= new DataGridTextBoxColumn();
			TC0.MappingName					= "ID";
			TC0.HeaderText					= "ID";
			TC0.Width						= 30;
			// Shows the register number as three decimal digits, e.g. 5 as 005.
			TC0.Format						= "d3";
			TC0.Alignment					= HorizontalAlignment.Center;
			TC0.ReadOnly					= true;
			tableStyle.GridColumnStyles.Add	(TC0);

			DataGridTextBoxColumn TC1		= new DataGridTextBoxColumn();
			TC1.MappingName					= "Name";
			TC1.HeaderText					= "PSR Name";
			TC1.Width						= 200;
			TC1.ReadOnly					= true;
			tableStyle.GridColumnStyles.Add	(TC1);

			DataGridTextBoxColumn TC2		= new DataGridTextBoxColumn();
			TC2.MappingName					= "CurValue";
			TC2.HeaderText					= "Current Value";
			TC2.Width						= 80;
			// Shows values as eight hex digits, e.g. 0x337 as 00000337.
			TC2.Format						= "X8";
			TC2.ReadOnly					= true;
			tableStyle.GridColumnStyles.Add	(TC2);

			DataGridTextBoxColumn TC3		= new DataGridTextBoxColumn();
			TC3.NullText					= "";
			TC3.MappingName					= "NewValue";
			TC3.HeaderText					= "New Value";
			TC3.Width						= 80;
			TC3.Format						= "X8";
			// Eight characters is the most hex digits a UInt32 needs, up to FFFFFFFF; IME input is
			// turned off because the text is parsed as hex.
			TC3.TextBox.MaxLength			= 8;
			TC3.TextBox.ImeMode				= ImeMode.Disable;
			tableStyle.GridColumnStyles.Add	(TC3);

			m_PSR_DataGrid.TableStyles.Add(tableStyle);
		}
		#endregion



		#endregion Construct.





		#region PSR DataGrid.

		#region ShowPSRDialog.
		/// <summary>
		/// ShowPSRDialog.
		/// </summary>
		public void ShowPSRDialog()
		{
			// m_PSR must already be filled through PSRs or SetDefaultPSRs, because it is
			// enumerated here; a new snapshot array is made on each call.
			m_PSR_InitDisp		= new UInt32[NUMBER_OF_PSRS];

			IDictionaryEnumerator	ie	= m_PSR.GetEnumerator();

			int						i	= 0;

			while(ie.MoveNext())
			{
				// Hashtable order is arbitrary, so each entry finds its row through GetIdx instead
				// of by counting.
				int idx							  = m_PSRTable.GetIdx((int)ie.Key);

				m_tPSRs.Rows[idx]["CurValue"]	  = (UInt32)ie.Value;
				// Setting NewValue to an empty string rather than DBNull, and clearing RowError,
				// makes a reopened dialog start with no leftover input or error marks.
				m_tPSRs.Rows[idx]["NewValue"]	  = "";
								m_tPSRs.Rows[idx].RowError		= "";
				m_PSR_InitDisp[idx]				  = (UInt32)ie.Value;

				i++;
			}

			m_isConfirmed = false;
			// ShowDialog blocks until the form closes, so the check below sees whatever the OK
			// handler set.
			this.ShowDialog();

			// The restore is needed because OK writes each valid row into m_PSR even when another
			// row fails, and Return to Default overwrites m_PSR. Closing by any route other than a
			// fully successful OK undoes both.
			if(!m_isConfirmed)
			{
				for(int j=0;j<NUMBER_OF_PSRS;j++)
				{
					m_PSR[m_PSRTable.GetNumber(j)] = m_PSR_InitDisp[j];
				}
			}
		}
		#endregion




		#region Button1(OK) Click.
		/// <summary>
		/// button1 Click
		/// Sets the PSRs according to the value specified for "NewValue" column in DataGrid.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
						UInt32	input;
						String	str;
			Boolean isSuccess = true;
						
						Object	tempObj;

			// Rows left empty keep their current value. Each non-empty row is parsed as hex: for
			// example, "1f" on row 3 stores 31 under register 3, while "zz" throws, marks the row
			// with an error and keeps the dialog open.
			for(int i=0;i<NUMBER_OF_PSRS;i++)
			{
				tempObj	 = m_tPSRs.Rows[i]["NewValue"];
				if(!( tempObj is System.DBNull))
				{
										str	= (String)tempObj;

										if(str != "")
										{
													// The row's earlier error is cleared before parsing,
													// so a corrected value loses its mark on the next
													// OK.
													try
														{
															// クリアした前回のエラー表示を再クリア しておく
															m_tPSRs.Rows[i].RowError = "";

															// Base-16 conversion throws on non-hex text and on
															// values that do not fit in 32 bits; the catch below
															// turns either case into a row error.
															input	= Convert.ToUInt32(str, 16);
															m_PSR[m_PSRTable.GetNumber(i)] = input;
														}
													catch
														{
															// ユーザにエラーを表示
															m_tPSRs.Rows[i].RowError = "Invalid input";
															// A failure does not undo rows already written to
															// m_PSR in this pass; ShowPSRDialog restores the
															// snapshot if the dialog closes without a later
															// successful OK.
															isSuccess = false;
														}
										}
				}
			}

			if (isSuccess)
			{
			// Only a pass with no failed row confirms, which stops ShowPSRDialog from restoring
			// the snapshot.
			m_isConfirmed = true;
			this.Close();
			}
		}
		#endregion

		#region Button2(Cancel) Click.
		/// <summary>
		/// button2(Cancel) Clickイベントハンドラ
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			// Copies the snapshot back by table position, undoing parsed input and any default
			// reset made while the dialog was open.
			for(int i=0;i<NUMBER_OF_PSRS;i++)
			{
				m_PSR[m_PSRTable.GetNumber(i)] = m_PSR_InitDisp[i];
			}

			this.Close();

		}
		#endregion

		#region Button3(ReturnToDefault) Click.
		/// <summary>
		/// button3 (ReturnToDefault)Click
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			// Passing false leaves m_PSR_DB as it was; the snapshot is also untouched, so Cancel
			// still brings back the values shown when the dialog opened.
			this.SetDefaultPSRs(false);
			InitRows();
		}	
		#endregion

		/// <summary>
		/// InitRows.
		/// </summary>
		protected void InitRows()
		{
			// Refreshes the grid from m_PSR the same way ShowPSRDialog does, clearing pending
			// input and row errors, but without taking a new snapshot.
			int						i	= 0;

			IDictionaryEnumerator	ie	= m_PSR.GetEnumerator();

			while(ie.MoveNext())
			{
				int idx							  = m_PSRTable.GetIdx((int)ie.Key);

				m_tPSRs.Rows[idx]["CurValue"]	  = (UInt32)ie.Value;
				m_tPSRs.Rows[idx]["NewValue"]	  = "";
								m_tPSRs.Rows[idx].RowError		= "";

				i++;
			}
		}

		#region PSRDialog_Load.
		/// <summary>
		/// PSRDialog_Load.
		/// </summary>
		private void PSRDialog_Load(object sender, System.EventArgs e)
		{
						// The view blocks adding and deleting rows and replaces the dataset
						// binding only on the first Load, so the grid keeps exactly one row per
						// register.
						if(m_isFirstLoad)
				{
						DataView dView		 = new DataView(m_PSR_DataSet.Tables[0]);
						dView.AllowNew		 = false;		// 新規登録不可.
						dView.AllowDelete	 = false;		// 削除不可.

						m_PSR_DataGrid.DataSource = dView;
						m_isFirstLoad		 = false;
			}
				}
				#endregion
				#endregion PSR DataGrid.



				#region PSR Tables.

		#region PSRItem Class.
		/// <summary>
		/// One register entry: number is the Hashtable key and grid ID, name fills the grid's name
		/// column, and defaultValue is used by the PSRs setter and SetDefaultPSRs.
		/// </summary>
		public class PSRItem
		{
			/// <summary>
			/// コンストラクタ
			/// </summary>
			public PSRItem(int number_in, String name_in, uint defaultValue_in)
			{
				number		 = number_in;
				name		 = name_in;
				defaultValue = defaultValue_in;
			}

			public int	number;
			public string name;
			public UInt32 defaultValue;
		}
		#endregion PSRItem Class.

		#region PSR Table.
		/// <summary>
		/// Maps table positions 0 to 61 to register entries. Position and register number match up
		/// to 20 and differ after that: position 21 is register 29, and position 61 is register
		/// 111.
		/// </summary>
		private class PSRTable
		{
			/// <summary>
			/// コンストラクタ
			/// </summary>
			public PSRTable() {;}

			#region プロパティ
			public PSRItem this[int idx]
			{
				get{
					// A position at or above NUMBER_OF_PSRS returns null.
					if( idx < NUMBER_OF_PSRS)
					{ 
						return m_tbl[idx];
					}
					else
					{
						return null;
					}
				}
			}

			public int GetNumber(int idx)
			{
				// A position at or above NUMBER_OF_PSRS returns 0.
				if( idx < NUMBER_OF_PSRS)
				{ 
					return m_tbl[idx].number;
				}
				else
				{
					return 0;
				}
			}

			public String GetName(int idx)
			{
				if( idx < NUMBER_OF_PSRS)
				{ 
					return m_tbl[idx].name;
				}
				else
				{
					return null;
				}
			}

			public uint GetDefaultValue(int idx)
			{
				if( idx < NUMBER_OF_PSRS)
				{ 
					return m_tbl[idx].defaultValue;
				}
				else
				{
					return 0;
				}
			}

			/// <summary>
			/// Linear search from position 0 that returns -1 when no entry has this number; keys
			/// put into m_PSR by the PSRs setter and SetDefaultPSRs come from this table, so they
			/// are found.
			/// </summary>
			public int GetIdx( int number )
			{
				int idx = -1;
				for ( int i = 0; i < NUMBER_OF_PSRS; ++i )
				{
					if( GetNumber(i) == number )
					{
						idx = i;
						break;
					}
				}
				return idx;
			}
			#endregion プロパティ
			#region m_tbl PSR setting table.
			/// <summary>
			/// PSRテーブル
			/// </summary>
			private PSRItem[] m_tbl = {
														new PSRItem(0,"Interactive Graphics",                                               0x00000001),
														new PSRItem(1,"Primary Audio",                                                      0x00000001),
														new PSRItem(2,"PG TextST stream and PiP PG TextST stream",                          0x0FFF0FFF),
														new PSRItem(3,"Angle",                                                              0x00000001),
														new PSRItem(4,"Title",                                                              0x0000FFFF),
														new PSRItem(5,"Chapter",                                                            0x0000FFFF),
														new PSRItem(6,"PlayList",                                                           0x00000000),
														new PSRItem(7,"PlayItem",                                                           0x00000000),
														new PSRItem(8,"Presentation Time",                                                  0x00000000),
														new PSRItem(9,"Timer",                                                              0x00000000),
														new PSRItem(10,"Selected Button",                                                   0x0000FFFF),
														new PSRItem(11,"Menu Page",                                                         0x00000000),
														new PSRItem(12,"Selected Style",                                                    0x000000FF),
														new PSRItem(13,"Parental",                                                          0x00000013),
														new PSRItem(14,"Secondary Audio and Secondary Video",                               0x0000FFFF),
														new PSRItem(15,"Audio Capability",                                                  0x00000337),
														new PSRItem(16,"Audio Language",                                                    0x006A706E),
														new PSRItem(17,"Presentation Graphics and Text subtitle Language",                  0x006A706E),
														new PSRItem(18,"Menu Language",                                                     0x006A706E),
														new PSRItem(19,"Country",                                                           0x00000000),
														new PSRItem(20,"Region",                                                            0x00000000),
														new PSRItem(29,"Video Capability",                                                  0x00000000),
														new PSRItem(30,"Text Capability",                                                   0x00008000),
														new PSRItem(31,"Player Profile / Player Version",                                  0x00000100),
														new PSRItem(36,"Back-up Register #4",                                               0x0000FFFF),
														new PSRItem(37,"Back-up Register #5",                                               0x0000FFFF),
														new PSRItem(38,"Back-up Register #6",                                               0x00000000),
														new PSRItem(39,"Back-up Register #7",                                               0x00000000),
														new PSRItem(40,"Back-up Register #8",                                               0x00000000),
														new PSRItem(42,"Back-up Register #10",                                              0x0000FFFF),
														new PSRItem(43,"Back-up Register #11",                                              0x00000000),
														new PSRItem(44,"Back-up Register #12",                                              0x000000FF),
														new PSRItem(48,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(49,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(50,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(51,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(52,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(53,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(54,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(55,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(56,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(57,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(58,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(59,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(60,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(61,"Characteristic Text Capability",                                    0xFFFFFFFF),
														new PSRItem(96,"reserved for BD system use",                                        0x00000000),
														new PSRItem(97,"reserved for BD system use",                                        0x00000000),
														new PSRItem(98,"reserved for BD system use",                                        0x00000000),
														new PSRItem(99,"reserved for BD system use",                                        0x00000000),
														new PSRItem(100,"reserved for BD system use",                                       0x00000000),
														new PSRItem(101,"reserved for BD system use",                                       0x00000000),
														new PSRItem(102,"reserved for BD system use",                                       0x00000000),
														new PSRItem(103,"reserved for BD system use",                                       0x00000000),
														new PSRItem(104,"reserved for BD system use",                                       0x00000000),
														new PSRItem(105,"reserved for BD system use",                                       0x00000000),
														new PSRItem(106,"reserved for BD system use",                                       0x00000000),
														new PSRItem(107,"reserved for BD system use",                                       0x00000000),
														new PSRItem(108,"reserved for BD system use",                                       0x00000000),
														new PSRItem(109,"reserved for BD system use",                                       0x00000000),
														new PSRItem(110,"reserved for BD system use",                                       0x00000000),
														new PSRItem(111,"reserved for BD system use",                                       0x00000000)
													  };
			#endregion m_tbl PSR setting table.
		}
		#endregion PSR Table.

		#endregion PSR Tables.
	}
}
