/*
 * Scans and rewrites the navigation command lists of buttons and other command lists when pages,
 * buttons, titles or movie objects are renumbered or removed, and hands out helper library objects
 * bound to the same project manager. Every method walks nested collections (display set pages,
 * their button overlap groups, each group's buttons, then each command) and acts only on
 * immediate-value operands, leaving register operands unchanged and reporting them through
 * containsGPRFlg. The rewriting methods either rebuild a command in place with a remapped operand,
 * or delete it along with a compare command just before it. After a deletion they shift or drop
 * the label entries whose CommandId points at the deleted positions. Page and button edits are
 * stored back through the project manager per button, while title and movie object edits are
 * returned in a caller-supplied list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using QuareTor.Objects.BD;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Objects.Asset;

namespace QuareTor.Library.BD
{
    public class NaviCmdLib
    {
        /// <summary>
        /// Project manager given at construction. It is used to look up assets and pages and to
        /// store edited command lists, and it is passed on to every library object created below.
        /// </summary>
        protected ProjectMng m_pmg = null;

        //-----------------------
        //     Constractor
        //-----------------------

        public NaviCmdLib(ProjectMng Pmg)
        {
            m_pmg = Pmg;
        }

        //-----------------------
        //        Method
        //-----------------------

        /// <summary>
        /// Create Asset Library instance.
        /// </summary>
        /// <returns>NcLibAssetInf Instance.</returns>
        public NcLibAssetInf CreateLib_AssetInf()
        {
            // Each factory returns a new object on every call, bound to the same project manager
            // as this instance.
            return new NcLibAssetInf(this.m_pmg);
        }

        /// <summary>
        /// Create CmdString Library instance.
        /// </summary>
        /// <returns>NcLibCmdString Instance.</returns>
        public NcLibCmdString CreateLib_CmdString()
        {
            return new NcLibCmdString(this.m_pmg);
        }

        /// <summary>
        /// Create Scenario Library instance.
        /// </summary>
        /// <returns>NcLibScenario Instance.</returns>
        public NcLibScenario CreateLib_Scenario()
        {
            return new NcLibScenario(this.m_pmg);
        }

        /// <summary>
        /// Create Command list Management instance.
        /// </summary>
        /// <returns>NcLibCmdListMng Instance.</returns>
        public NcLibCmdListMng CreateLib_CmdListMng()
        {
            return new NcLibCmdListMng(this.m_pmg);
        }

        /// <summary>
        /// Reports whether any button in the display set owning refButton has a SetButtonPage
        /// command whose immediate operands name refButton.ButtonID and the PageID of the page
        /// holding it. refButton.ID, the asset ID, is used only to find that page; the command
        /// operands are compared with ButtonID. Commands with register operands never match.
        /// </summary>
        public bool ContainsRefButtonID(Objects.Asset.Button refButton)
        {
            IGPage refPage = this.m_pmg.GetIgPageByChildButtonID(refButton.ID);
            // The page's parent is read as a display set, so the search covers every page of that
            // set, not only the page holding the button.
            IGDisplaySet dispSet = (IGDisplaySet)this.m_pmg.GetAsset(refPage.ParentObjectID, ObjectType.IGDisplaySet);
            foreach (IGPage page in dispSet.Pages)
            {
                foreach (ButtonOverlapGroup overlap in page.ButtonOverlapGroup)
                {
                    foreach (Objects.Asset.Button btn in overlap.Buttons)
                    {
                        for (int i = 0; i < btn.NaviCmdList.Number_of_NaviCmd; i++)
                        {
                            NaviCmd cmd = btn.NaviCmdList[i];
                            if (cmd.NaviCmdType == NaviCmdType.SetButtonPage)
                            {
                                NaviCmdOperand operand1 = cmd.GetOperand(0);
                                NaviCmdOperand operand2 = cmd.GetOperand(1);
                                // Operand 0 of SetButtonPage holds the button ID and operand 1 the
                                // page ID, as the other methods here also read them; both must be
                                // immediate values to count as a match.
                                if (operand1.OperandType == NaviCmdOperandType.ImmediateValue &&
                                    operand1.Val == refButton.ButtonID &&
                                    operand2.OperandType == NaviCmdOperandType.ImmediateValue &&
                                    operand2.Val == refPage.PageID)
                                    return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same as the overload below with isRemove true, so commands pointing at pages missing
        /// from pageSortedList are deleted.
        /// </summary>
        public void AdjustNaviCmdByChangePageID(IGDisplaySet parentDisplaySet, SortedList pageSortedList, ref bool containsGPRFlg)
        {
            AdjustNaviCmdByChangePageID(
                parentDisplaySet,
                pageSortedList,
                true,
                ref containsGPRFlg);
        }

        /// <summary>
        /// Renumbers the page operand of each SetButtonPage command on every button of the display
        /// set. pageSortedList maps an old page ID, looked up as a byte key, to the IGPage now
        /// holding it, and the command is rebuilt with that page's current PageID. When the old ID
        /// has no entry and isRemove is true, the command is deleted instead. Each button's list is
        /// stored back through the project manager afterwards.
        /// </summary>
        public void AdjustNaviCmdByChangePageID(IGDisplaySet parentDisplaySet, SortedList pageSortedList, bool isRemove, ref bool containsGPRFlg)
        {
			foreach ( IGPage page in parentDisplaySet.Pages )
			{
				foreach ( ButtonOverlapGroup overlap in page.ButtonOverlapGroup )
				{
					foreach ( Objects.Asset.Button btn in overlap.Buttons )
					{
						// num is the position in the list as it shrinks, while i only counts the
						// original commands still to visit. After a deletion num is lowered so the
						// increment at the end leaves it on the command that moved into the freed
						// slot. Example: with [A, Cmp, Set, B] and Set to be removed, Cmp and Set
						// go at i = 2, num ends at 1, and i = 3 reads B from position 1.
						int num = 0;
						int totalNaviCmdNum = btn.NaviCmdList.Number_of_NaviCmd;
						for (int i = 0; i < totalNaviCmdNum; i++)
						{
							NaviCmd cmd = btn.NaviCmdList[num];
							if ( cmd.NaviCmdType == NaviCmdType.SetButtonPage )
							{
								NaviCmdOperand operand = cmd.GetOperand(1);
								if ( operand.OperandType == NaviCmdOperandType.ImmediateValue )
								{
									// The lookup key is the operand value cast to byte, so
									// pageSortedList is expected to be keyed by byte page IDs.
									if ( pageSortedList.ContainsKey((byte)operand.Val) )
									{
										IGPage tmpPage = (IGPage)pageSortedList[(byte)operand.Val];
										// The operand is changed first, then the command is
										// removed and inserted at the same index with it; the list
										// length stays the same, so label positions need no
										// change.
										operand.Val = (uint)tmpPage.PageID;
										btn.NaviCmdList.RemoveNaviCmd( num, false );
										btn.NaviCmdList.InsertNaviCmd( num, cmd.NaviCmdType, cmd.GetOperand(0), operand, false);

									}
									else if(isRemove)
									{
										// A compare command right before the deleted command is
										// deleted with it; at position 0 there is none to check.
										if ( num != 0 )
										{
											NaviCmd beforeCmd = btn.NaviCmdList[num - 1];
											if ( beforeCmd.IsCompareCmd() )
											{
												btn.NaviCmdList.RemoveNaviCmd( num - 1, false );
												// After the compare is removed, the target command
												// has moved down into position num - 1, so num now
												// points at it.
												num--;
												
												// Labels pointing past the removed compare move down
												// by one; labels pointing at it are collected by
												// their place in LabelInfArray and removed
												// afterwards, because the array cannot be changed
												// while foreach walks it.
												ArrayList cmdIds = new ArrayList();
												int i2 = 0;
												foreach(LabelInf inf in btn.NaviCmdList.LabelInfArray)
												{
													if ( inf.CommandId > num )
													{
														inf.CommandId -= 1;
													}
													else if ( inf.CommandId == num )
													{
														cmdIds.Add(i2);
													}
													i2++;
												}
												// Removing from the highest collected index down
												// keeps the lower collected indices valid.
												for (int j = cmdIds.Count - 1; j >= 0; j--)
												{
													btn.NaviCmdList.LabelInfArray.RemoveAt((int)cmdIds[j]);
												}
											}
										}
										// Deletes the command itself, then repeats the same label
										// shift and drop for its position.
										btn.NaviCmdList.RemoveNaviCmd( num, false );

										ArrayList list = new ArrayList();
										int tmp2 = 0;
										foreach(LabelInf inf in btn.NaviCmdList.LabelInfArray)
										{
											if ( inf.CommandId > num )
											{
												inf.CommandId -= 1;
											}
											else if ( inf.CommandId == num )
											{
												list.Add(tmp2);
											}
											tmp2++;
										}
										for (int j = list.Count - 1; j >= 0; j--)
										{
											btn.NaviCmdList.LabelInfArray.RemoveAt((int)list[j]);
										}
										// Offsets the num++ below, so the next pass reads the
										// command now at this position.
										num--;
									}
								}
								else if ( operand.OperandType == NaviCmdOperandType.GPR )
								{
									// In the case of the general register we does not change the value.
									containsGPRFlg = true;
								}
							}
							num++;
						}
						// Written back for every button, including ones whose list did not change.
						m_pmg.SetNaviCmdList( btn.NaviCmdList );
					}
				}
			}
		}

        /// <summary>
        /// It extracts ID of Button including incorret command.
        /// </summary>
        /// <param name="parentDisplaySet">Display set to check</param>
        /// <returns>ID list of Button including incorret command.</returns>
        public ArrayList GetButtonIDsWithInvalidCmd(IGDisplaySet parentDisplaySet)
        {
            // Collects asset IDs (not ButtonIDs). A button is added when a SetButtonPage command's
            // set immediate operands name a page outside this display set, or a button ID not on
            // the named page.
            ArrayList idList = new ArrayList();

            // Maps each page's PageID to the distinct ButtonIDs found across all its overlap
            // groups; Hashtable.Add throws if two pages share a PageID.
            Hashtable pageBtnsDic = new Hashtable();
            foreach (IGPage page in parentDisplaySet.Pages)
            {
                ArrayList btnIDs = new ArrayList();
                foreach (ButtonOverlapGroup overlap in page.ButtonOverlapGroup)
                {
                    foreach (Objects.Asset.Button b in overlap.Buttons)
                    {
                        if (!btnIDs.Contains(b.ButtonID))
                        {
                            btnIDs.Add(b.ButtonID);
                        }
                    }
                }
                pageBtnsDic.Add(page.PageID, btnIDs);
            }

            foreach (IGPage page in parentDisplaySet.Pages)
            {
                foreach (ButtonOverlapGroup overlap in page.ButtonOverlapGroup)
                {
                    foreach (Objects.Asset.Button btn in overlap.Buttons)
                    {
                        // Nothing is removed in this method, so num always equals i.
                        int num = 0;
                        int totalNaviCmdNum = btn.NaviCmdList.Number_of_NaviCmd;
                        for (int i = 0; i < totalNaviCmdNum; i++)
                        {
                            NaviCmd cmd = btn.NaviCmdList[num];
                            if (cmd.NaviCmdType == NaviCmdType.SetButtonPage)
                            {
                                NaviCmdOperand operand2 = cmd.GetOperand(1);
                                bool isIncomplete = true;
                                // The page operand is checked only when its expand info is marked
                                // Set and it is an immediate value.
                                if(operand2.SetBtnPageExpandInfo.SetFlg == SetBtnPageExpandInf.SetFlag.Set
                                    && operand2.OperandType == NaviCmdOperandType.ImmediateValue)
                                {
                                    // The page operand is looked up as a byte key among the
                                    // PageIDs gathered above; a missing page marks the button and
                                    // skips the button check.
                                    if (!pageBtnsDic.Contains((byte)operand2.Val))
                                    {
                                        idList.Add(((AbstractAsset)btn).ID);
                                        isIncomplete = false;
                                    }
                                }

                                // isIncomplete stays true unless the page check already flagged
                                // the button; the button check then needs both operands set and
                                // immediate. Example: operands button 5 and page 2, with page 2
                                // holding ButtonIDs {1, 3}; 5 is not found, so the button's asset
                                // ID is added.
                                if (isIncomplete)
                                {
                                    NaviCmdOperand operand = cmd.GetOperand(0);
                                    if (operand.SetBtnPageExpandInfo.SetFlg == SetBtnPageExpandInf.SetFlag.Set
                                    && operand.OperandType == NaviCmdOperandType.ImmediateValue)
                                    {
                                        ArrayList btnIDs = (operand2.SetBtnPageExpandInfo.SetFlg == SetBtnPageExpandInf.SetFlag.Set
                                            && operand2.OperandType == NaviCmdOperandType.ImmediateValue)
                                            ? pageBtnsDic[(byte)operand2.Val] as ArrayList : null;
                                        // When the page operand is not set or not immediate,
                                        // btnIDs is null and no button check is made, as the
                                        // target page is not known.
                                        if (btnIDs != null && !btnIDs.Contains((ushort)operand.Val))
                                        {
                                            idList.Add(((AbstractAsset)btn).ID);
                                            isIncomplete = false;
                                        }
                                    }
                                }
                            }
                            num++;
                        }
                    }
                }
            }

            return idList;
        }


        /// <summary>
        /// Check if a navigation cmd list has a reference to the specified page.
        /// </summary>
        /// <param name="refPage">Page to check</param>
        public bool ContainsRefPageID(IGPage refPage)
        {
            // Reports whether any button in refPage's display set has a SetButtonPage command
            // whose page operand is the immediate value refPage.PageID; the button operand is not
            // looked at.
            IGDisplaySet dispSet = (IGDisplaySet)this.m_pmg.GetAsset(refPage.ParentObjectID, ObjectType.IGDisplaySet);
            foreach (IGPage page in dispSet.Pages)
            {
                foreach (ButtonOverlapGroup overlap in page.ButtonOverlapGroup)
                {
                    foreach (Objects.Asset.Button btn in overlap.Buttons)
                    {
                        for (int i = 0; i < btn.NaviCmdList.Number_of_NaviCmd; i++)
                        {
                            NaviCmd cmd = btn.NaviCmdList[i];
                            if (cmd.NaviCmdType == NaviCmdType.SetButtonPage)
                            {
                                NaviCmdOperand operand2 = cmd.GetOperand(1);
                                if (operand2.OperandType == NaviCmdOperandType.ImmediateValue &&
                                    operand2.Val == refPage.PageID)
                                    return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Renumbers the button operand of SetButtonPage, EnableButton and DisableButton commands
        /// on the buttons of one page. buttonSortedList maps an old button ID, looked up as a
        /// ushort key, to the Button now holding it; a match rebuilds the command with that
        /// button's current ButtonID. An immediate ID with no entry is always deleted along with a
        /// compare before it, as there is no isRemove choice here.
        /// </summary>
        public void AdjustNaviCmdByChangeButtonID(IGPage page, SortedList buttonSortedList, ref bool containsGPRFlg)
        {
			foreach ( ButtonOverlapGroup overlap in page.ButtonOverlapGroup )
			{
				foreach ( Objects.Asset.Button btn in overlap.Buttons )
				{
					int num = 0;
					int totalNaviCmdNum = btn.NaviCmdList.Number_of_NaviCmd;
					for (int i = 0; i < totalNaviCmdNum; i++)
					{
						NaviCmd cmd = btn.NaviCmdList[num];
						if ( cmd.NaviCmdType == NaviCmdType.SetButtonPage		||
							 cmd.NaviCmdType == NaviCmdType.EnableButton	||
							 cmd.NaviCmdType == NaviCmdType.DisableButton )
						{
							NaviCmdOperand operand = cmd.GetOperand(0);
							if ( operand.OperandType == NaviCmdOperandType.ImmediateValue )
							{
								// Operand 0 carries the button ID for all three command types
								// handled here.
								if ( buttonSortedList.ContainsKey((ushort)operand.Val) )
								{
									Objects.Asset.Button tmpBtn = (Objects.Asset.Button)buttonSortedList[(ushort)operand.Val];
									operand.Val = (uint)tmpBtn.ButtonID;
									btn.NaviCmdList.RemoveNaviCmd( num, false );
									// Operand 0 is replaced and operand 1 kept; the list length
									// does not change, so labels stay valid.
									btn.NaviCmdList.InsertNaviCmd( num, cmd.NaviCmdType, operand, cmd.GetOperand(1), false);
								}
								else
								{
									// Deletion follows the same steps as in
									// AdjustNaviCmdByChangePageID. A preceding compare goes first,
									// then the command; labels past each removed position move
									// down by one, while labels pointing at it are dropped.
									if ( num != 0 )
									{
										NaviCmd beforeCmd = btn.NaviCmdList[num - 1];
										if ( beforeCmd.IsCompareCmd() )
										{
											btn.NaviCmdList.RemoveNaviCmd( num - 1, false );
											num--;

											ArrayList cmdIds = new ArrayList();
											int i2 = 0;
											foreach(LabelInf inf in btn.NaviCmdList.LabelInfArray)
											{
												if ( inf.CommandId > num )
												{
													inf.CommandId -= 1;
												}
												else if ( inf.CommandId == num )
												{
													cmdIds.Add(i2);
												}
												i2++;
											}
											foreach(int index in cmdIds)
											{
												btn.NaviCmdList.LabelInfArray.RemoveAt(index);
											}
										}
									}
									btn.NaviCmdList.RemoveNaviCmd( num, false );
									
									ArrayList list = new ArrayList();
									int tmp2 = 0;
									foreach(LabelInf inf in btn.NaviCmdList.LabelInfArray)
									{
										if ( inf.CommandId > num )
										{
											inf.CommandId -= 1;
										}
										else if ( inf.CommandId == num )
										{
											list.Add(tmp2);
										}
										tmp2++;
									}
									foreach(int index in list)
									{
										btn.NaviCmdList.LabelInfArray.RemoveAt(index);
									}
									// Makes the num++ below land on the command that slid into
									// this position.
									num--;
								}
							}
							else if ( operand.OperandType == NaviCmdOperandType.GPR )
							{
								// In the case of the general register we does not change the value.
								containsGPRFlg = true;
							}
						}
						num++;
					}
					m_pmg.SetNaviCmdList( btn.NaviCmdList );
				}
			}
		}

        /// <summary>
        /// Works on a caller-supplied set of command lists rather than a display set. JumpTitle and
        /// CallTitle commands whose immediate title operand is in removedTitleBDIDs are deleted
        /// along with a compare before them. The rest are renumbered through titleBDIDSortedList.
        /// Any list that lost or renumbered a command is appended to updatedNaviCmdLists; nothing
        /// is stored through the project manager here.
        /// </summary>
        public void AdjustNaviCmdByChangeTitleBDID(ArrayList removedTitleBDIDs, SortedList titleBDIDSortedList, ref ArrayList allCmdList, ref ArrayList updatedNaviCmdLists, ref bool containsGPRFlg)
        {
			// With no lists given, nothing is done and containsGPRFlg keeps its value.
			if ( allCmdList == null )
			{
				return;
			}
			foreach( QuareTor.Objects.BD.NaviCmdList cmdList in allCmdList )
			{
				int num = 0;
				int totalNaviCmdNum = cmdList.Number_of_NaviCmd;
				bool addFlg = false;
				// First pass: deletions only, checked against the old IDs before any renumbering.
				for (int i = 0; i < totalNaviCmdNum; i++)
				{
					NaviCmd cmd = cmdList[num];
					if ( cmd.NaviCmdType == NaviCmdType.JumpTitle   ||
						cmd.NaviCmdType == NaviCmdType.CallTitle )
					{
						NaviCmdOperand operand = cmd.GetOperand(0);
						if ( operand.OperandType == NaviCmdOperandType.ImmediateValue )
						{
							// ArrayList.Contains compares boxed values with Equals, so
							// removedTitleBDIDs must hold int values for the int cast to match.
							if ( removedTitleBDIDs.Contains( (int)operand.Val ) )
							{
								if ( num != 0 )
								{
									NaviCmd beforeCmd = cmdList[num - 1];
									if ( beforeCmd.IsCompareCmd() )
									{
										cmdList.RemoveNaviCmd( num - 1, false );
										num--;
										ArrayList cmdIds = new ArrayList();
										int i2 = 0;
										foreach(LabelInf inf in cmdList.LabelInfArray)
										{
											if ( inf.CommandId > num )
											{
												inf.CommandId -= 1;
											}
											else if ( inf.CommandId == num )
											{
												cmdIds.Add(i2);
											}
											i2++;
										}
										foreach(int index in cmdIds)
										{
											cmdList.LabelInfArray.RemoveAt(index);
										}
									}
								}
								cmdList.RemoveNaviCmd( num, false );
								ArrayList list = new ArrayList();
								int tmp2 = 0;
								foreach(LabelInf inf in cmdList.LabelInfArray)
								{
									if ( inf.CommandId > num )
									{
										inf.CommandId -= 1;
									}
									else if ( inf.CommandId == num )
									{
										list.Add(tmp2);
									}
									tmp2++;
								}
								foreach(int index in list)
								{
									cmdList.LabelInfArray.RemoveAt(index);
								}
								num--;
								addFlg = true;
							}
						}
						else if ( operand.OperandType == NaviCmdOperandType.GPR )
						{
							// In the case of the general register we does not change the value.
							containsGPRFlg = true;
						}
					}
					num++;
				}

				// Second pass over the shortened list. Deleting before renumbering matters: if
				// renumbering ran first, a command remapped onto a value in removedTitleBDIDs
				// would then be deleted. Example: removed {3} and map {4 to 3}; a jump to 4 must
				// become a jump to 3, not vanish.
				num = 0;
				// Recounted because the first pass may have shortened the list.
				totalNaviCmdNum = cmdList.Number_of_NaviCmd;
				for (int i = 0; i < totalNaviCmdNum; i++)
				{
					NaviCmd cmd = cmdList[num];
					if ( cmd.NaviCmdType == NaviCmdType.JumpTitle   ||
						cmd.NaviCmdType == NaviCmdType.CallTitle )
					{
						NaviCmdOperand operand = cmd.GetOperand(0);
						if ( operand.OperandType == NaviCmdOperandType.ImmediateValue )
						{
							if ( titleBDIDSortedList.ContainsKey( (int)operand.Val ) )
							{
								// The mapped value is read with an int key and passed through
								// Convert.ToUInt32, so the list's values may be any type that
								// conversion accepts.
								operand.Val = Convert.ToUInt32( titleBDIDSortedList[Convert.ToInt32(operand.Val)] );
								cmdList.RemoveNaviCmd( num, false );
								cmdList.InsertNaviCmd( num, cmd.NaviCmdType, operand, cmd.GetOperand(1), false);
								addFlg = true;
							}
						}
						else if ( operand.OperandType == NaviCmdOperandType.GPR )
						{
							// In the case of the general register we does not change the value.
							containsGPRFlg = true;
						}
					}
					num++;
				}

				// addFlg is set by either pass, so a list changed by both passes is still added
				// only once.
				if ( addFlg )
				{
					updatedNaviCmdLists.Add( cmdList );
				}
			}
		}

        /// <summary>
        /// Same two-pass procedure as AdjustNaviCmdByChangeTitleBDID, applied to the movie object
        /// operand of JumpObject and CallObject commands, with removedMOBDIDs and moBDIDSortedList
        /// in place of the title lists.
        /// </summary>
        public void AdjustNaviCmdByChangeMovieObjectBDID(ArrayList removedMOBDIDs, SortedList moBDIDSortedList, ref ArrayList allCmdList, ref ArrayList updatedNaviCmdLists, ref bool containsGPRFlg)
        {
            if (allCmdList == null)
            {
                return;
            }
            foreach (QuareTor.Objects.BD.NaviCmdList cmdList in allCmdList)
            {
                int num = 0;
                int totalNaviCmdNum = cmdList.Number_of_NaviCmd;
                bool addFlg = false;
                for (int i = 0; i < totalNaviCmdNum; i++)
                {
                    NaviCmd cmd = cmdList[num];
                    if (cmd.NaviCmdType == NaviCmdType.JumpObject   ||
                        cmd.NaviCmdType == NaviCmdType.CallObject)
                    {
                        NaviCmdOperand operand = cmd.GetOperand(0);
                        if (operand.OperandType == NaviCmdOperandType.ImmediateValue)
                        {
                            // Matches the old movie object IDs; the boxed int must equal an int
                            // element of removedMOBDIDs.
                            if (removedMOBDIDs.Contains((int)operand.Val))
                            {
                                if (num != 0)
                                {
                                    NaviCmd beforeCmd = cmdList[num - 1];
                                    if (beforeCmd.IsCompareCmd())
                                    {
                                        cmdList.RemoveNaviCmd(num - 1, false);
                                        num--;
                                        ArrayList cmdIds = new ArrayList();
                                        int i2 = 0;
                                        foreach (LabelInf inf in cmdList.LabelInfArray)
                                        {
                                            if (inf.CommandId > num)
                                            {
                                                inf.CommandId -= 1;
                                            }
                                            else if (inf.CommandId == num)
                                            {
                                                cmdIds.Add(i2);
                                            }
                                            i2++;
                                        }
                                        foreach (int index in cmdIds)
                                        {
                                            cmdList.LabelInfArray.RemoveAt(index);
                                        }
                                    }
                                }
                                cmdList.RemoveNaviCmd(num, false);
                                ArrayList list = new ArrayList();
                                int tmp2 = 0;
                                foreach (LabelInf inf in cmdList.LabelInfArray)
                                {
                                    if (inf.CommandId > num)
                                    {
                                        inf.CommandId -= 1;
                                    }
                                    else if (inf.CommandId == num)
                                    {
                                        list.Add(tmp2);
                                    }
                                    tmp2++;
                                }
                                foreach (int index in list)
                                {
                                    cmdList.LabelInfArray.RemoveAt(index);
                                }
                                num--;
                                addFlg = true;
                            }
                        }
                        else if (operand.OperandType == NaviCmdOperandType.GPR)
                        {
                            // In the case of the general register we does not change the value.
                            containsGPRFlg = true;
                        }
                    }
                    num++;
                }

                num = 0;
                // Recounted because the first pass may have shortened the list.
                totalNaviCmdNum = cmdList.Number_of_NaviCmd;
                for (int i = 0; i < totalNaviCmdNum; i++)
                {
                    NaviCmd cmd = cmdList[num];
                    if (cmd.NaviCmdType == NaviCmdType.JumpObject   ||
                        cmd.NaviCmdType == NaviCmdType.CallObject)
                    {
                        NaviCmdOperand operand = cmd.GetOperand(0);
                        if (operand.OperandType == NaviCmdOperandType.ImmediateValue)
                        {
                            if (moBDIDSortedList.ContainsKey((int)operand.Val))
                            {
                                // Example: a CallObject to 7 with moBDIDSortedList holding 7 to 2
                                // is rebuilt as a CallObject to 2 at the same index.
                                operand.Val = Convert.ToUInt32(moBDIDSortedList[Convert.ToInt32(operand.Val)]);
                                cmdList.RemoveNaviCmd(num, false);
                                cmdList.InsertNaviCmd(num, cmd.NaviCmdType, operand, cmd.GetOperand(1), false);
                                addFlg = true;
                            }
                        }
                        else if (operand.OperandType == NaviCmdOperandType.GPR)
                        {
                            // In the case of the general register we does not change the value.
                            containsGPRFlg = true;
                        }
                    }
                    num++;
                }

                if (addFlg)
                {
                    // The changed list is only reported here; this method does not store it
                    // through the project manager.
                    updatedNaviCmdLists.Add(cmdList);
                }
            }
        }
    }
}
