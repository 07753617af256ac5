/*
 * Loads one mission's slots configuration into the many fields of SlotsMachineDB that the rest of
 * the game reads. ReadSlotsConfig takes the current mission's name and asks the resource helper on
 * the shared ControlManager for the "SlotsSet" string. It parses that string into m_xmlDoc and
 * then queries one direct child of the root element after another, each query filling its own
 * fields. Nearly every block has the same shape: when matching elements exist, their attributes
 * are read; when none exist, the fields get an empty string, 0, -1 or an enum default. If no
 * string is found, ResetSpecRuleVal runs in place of all the parsing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
public partial class SlotsMachineDB : DataBase 
{
	/// <summary>
	/// m_NowMission must be set before this is called, because its name is read with no null check.
	/// The method can run again for another mission and reassigns the fields each time.
	/// </summary>
	private void ReadSlotsConfig() {
		// These two are cleared before the null check. So even when no SlotsSet string exists, the
		// long-icon table and V_SpecShowImg are already empty by the time ResetSpecRuleVal runs.
		m_CanShowLongIcon.Clear ();
		V_SpecShowImg = string.Empty;
		string missionName = m_NowMission.name;
		// The mission's name and the key "SlotsSet" go to the resource helper. A null result skips
		// every block below and ends in ResetSpecRuleVal.
		string set =m_ControlMgr.m_ResHelper.F_GetStringInResPack(missionName,"SlotsSet");	
		Debuger.Log("SlotsSet:"+set);
		// Only null skips parsing. Any other string, including an empty one, is passed to
		// m_xmlDoc.LoadXml. m_xmlDoc is a member, so the same document object is reused on every
		// call.
		if (set != null) {
			m_xmlDoc.LoadXml (set);
			XmlNodeList nodes;
			// Every query path starts with "root/", so only direct children of a root element
			// named root are matched. For example, <root><LongIcon id="2" active="a"
			// show="x,y"/></root> gives one match here, while the same element nested one level
			// deeper is not seen. XML names are case-sensitive, so the element and attribute
			// spellings must match exactly.
			nodes = m_xmlDoc.SelectNodes ("root/LongIcon");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						// Each LongIcon element becomes its own table entry, keyed by id. id must
						// parse as an int, and active and show are required: a missing one makes
						// .Value be read on null, which throws. A show value of "x,y" becomes the
						// list ["x","y"], and a value with no comma becomes a one-item list.
						LongIcon info = new LongIcon ();
						info.id = int.Parse (nodes [i].Attributes ["id"].Value);
						info.active = nodes [i].Attributes ["active"].Value;
						info.show = new List<string> (nodes [i].Attributes ["show"].Value.Split (',')); 
						// The V_ fields are not per entry. Each element overwrites them, so after
						// the loop they hold the last LongIcon element's active name, freeSpinAct
						// name and icon flag.
						V_LongIconAniName = nodes [i].Attributes ["active"].Value;
						if (nodes [i].Attributes ["freeSpinAct"] != null) {                           
							info.freeSpinAct = nodes [i].Attributes ["freeSpinAct"].Value;
							V_LongIconFreeSpinAniName = nodes [i].Attributes ["freeSpinAct"].Value;
						} else {
							info.freeSpinAct = string.Empty;
							V_LongIconFreeSpinAniName = string.Empty;
						}
						if (nodes [i].Attributes ["icon"] != null) {                           
							info.icon =nodes [i].Attributes ["icon"].Value;
							// V_LoneIconIcon is only a flag. It is "1" when the last element
							// carried an icon attribute and empty otherwise; the icon's actual
							// value is kept on the entry's icon field.
							V_LoneIconIcon = "1";
						}else{
							info.icon = string.Empty;
							V_LoneIconIcon = string.Empty;
						}
						// When two elements share an id, the first element's entry stays in the
						// table and the later one is dropped. The later element has still already
						// overwritten the V_ fields above.
						if (!m_CanShowLongIcon.ContainsKey (info.id)) {
							m_CanShowLongIcon.Add (info.id, info);
						}
					}
				} else {
					// With no LongIcon element, only the table and V_LoneIconIcon are reset here.
					// V_LongIconAniName and V_LongIconFreeSpinAniName keep whatever an earlier
					// call assigned.
					m_CanShowLongIcon.Clear ();
					V_LoneIconIcon = string.Empty;
				}
			} else {
				V_LoneIconIcon = string.Empty;
			}




			// As in most blocks below, the loop visits every match but assigns one field, so the
			// last element wins. For example, two LockWildSound elements with "a" then "b" leave
			// m_LockWildSound as "b". The lockWildSound attribute is required on every match, not
			// just the last.
			nodes = m_xmlDoc.SelectNodes ("root/LockWildSound");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_LockWildSound = nodes [i].Attributes ["lockWildSound"].Value;
					}
				} else {
					m_LockWildSound = string.Empty;
				}
			} else {
				m_LockWildSound = string.Empty;
			}



			// freeSpinBigWild goes through int.Parse, so text such as "yes" throws a
			// FormatException. With no element, the value falls back to 0.
			nodes = m_xmlDoc.SelectNodes ("root/FreeSpinBigWild");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_FreeSpinBigWild = int.Parse(nodes [i].Attributes ["freeSpinBigWild"].Value);
					}
				} else {
					m_FreeSpinBigWild = 0;
				}
			} else {
				m_FreeSpinBigWild = 0;
			}
			// bgTitle and bgTitleList are both required. They are assigned together in each pass,
			// so after the loop the pair comes from the same, last element.
			nodes = m_xmlDoc.SelectNodes ("root/BgTitle");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_BgTitle = nodes [i].Attributes ["bgTitle"].Value;
						m_BgTitleList = nodes [i].Attributes ["bgTitleList"].Value;
					}
				} else {
					m_BgTitle =string.Empty;
					m_BgTitleList = string.Empty;
				}
			} else {
				m_BgTitle =string.Empty;
				m_BgTitleList = string.Empty;
			}












			// The element is WildSound, but its value lands in m_FreeSpinWildSound.
			nodes = m_xmlDoc.SelectNodes ("root/WildSound");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_FreeSpinWildSound = nodes [i].Attributes ["wildSound"].Value;
					}
				} else {
					m_FreeSpinWildSound = string.Empty;
				}
			} else {
				m_FreeSpinWildSound = string.Empty;
			}



			// HighIcon and HighIcon6 are separate elements whose attributes are high and high6.
			// Either can appear without the other, and each one resets only its own field.
			nodes = m_xmlDoc.SelectNodes ("root/HighIcon");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_HighIcon = nodes [i].Attributes ["high"].Value;
					}
				} else {
					m_HighIcon = string.Empty;
				}
			} else {
				m_HighIcon = string.Empty;
			}


			nodes = m_xmlDoc.SelectNodes ("root/HighIcon6");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_HighIcon6 = nodes [i].Attributes ["high6"].Value;
					}
				} else {
					m_HighIcon6 = string.Empty;
				}
			} else {
				m_HighIcon6 = string.Empty;
			}

			// The bigAnim attribute is required on each BigAnim element.
			nodes = m_xmlDoc.SelectNodes ("root/BigAnim");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_BigAnim = nodes [i].Attributes ["bigAnim"].Value;
					}
				} else {
					m_BigAnim = string.Empty;
				}
			} else {
				m_BigAnim = string.Empty;
			}


			// The LongIconNew element's longIconNew attribute fills m_LongAnimNew.
			nodes = m_xmlDoc.SelectNodes ("root/LongIconNew");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_LongAnimNew = nodes [i].Attributes ["longIconNew"].Value;
					}
				} else {
					m_LongAnimNew = string.Empty;
				}
			} else {
				m_LongAnimNew = string.Empty;
			}
			// Both lists are cleared inside the loop, so only the last AddIcon element's numbers
			// survive. For example, addIconLow "1,2,3" with addIconHigh "4,5" gives [1,2,3] and
			// [4,5]. Every entry must parse as an int, so an empty entry such as the middle one in
			// "1,,2" throws.
			nodes = m_xmlDoc.SelectNodes ("root/AddIcon");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_SlotsIconNumLow.Clear();
						m_SlotsIconNumHigh.Clear();
						string[] strLow = nodes [i].Attributes ["addIconLow"].Value.Split (',');
						for (int j = 0; j < strLow.Length; j++) {
							m_SlotsIconNumLow.Add (int.Parse (strLow [j]));
						}
						string[] strHigh = nodes [i].Attributes ["addIconHigh"].Value.Split (',');
						for (int j = 0; j < strHigh.Length; j++) {
							m_SlotsIconNumHigh.Add (int.Parse (strHigh [j]));
						}
						// Unlike the two list attributes, addIconBgDown may be missing; the field
						// then becomes empty for that element.
						if (nodes [i].Attributes ["addIconBgDown"] != null) {
							m_addIconBgDown = nodes [i].Attributes ["addIconBgDown"].Value;
						} else {
							m_addIconBgDown = string.Empty;
						}
					}
				} else {
					m_SlotsIconNumLow.Clear();
					m_SlotsIconNumHigh.Clear();
					m_addIconBgDown = string.Empty;
				}
			} else {
				m_SlotsIconNumLow.Clear();
				m_SlotsIconNumHigh.Clear();
				m_addIconBgDown = string.Empty;
			}


			//SlotPanel
			nodes = m_xmlDoc.SelectNodes ("root/SlotPanel");
			// slotPanel is parsed as an int and cast to EM_SlotPanelType. C# enum casts accept any
			// int, so a number outside the declared members is stored as it is. With no element,
			// the value is ThreeToFive.
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_SlotPanel = (EM_SlotPanelType)(int.Parse(nodes [i].Attributes ["slotPanel"].Value));
					}
				} else {
					m_SlotPanel = EM_SlotPanelType.ThreeToFive;
				}
			}else{
				m_SlotPanel = EM_SlotPanelType.ThreeToFive;
			}


			//SlotIcon
			nodes = m_xmlDoc.SelectNodes ("root/SlotIcon");
			// The list is cleared once, before the null check, and never inside the loop. Icons
			// from every SlotIcon element therefore accumulate in order: "a,b" followed by "c"
			// gives ["a","b","c"]. Duplicates are kept, and with no element the list stays empty.
			m_SlotIcon.Clear();
			if(nodes!=null){
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						string[] strIcon = nodes [i].Attributes ["slotIcon"].Value.Split (',');
						for (int j = 0; j < strIcon.Length; j++) {
							m_SlotIcon.Add (strIcon[j]);
						}
					}
				} 
			}
			// BGAndSpinSound's sound attribute fills m_BGAndSpinMusic.
			nodes = m_xmlDoc.SelectNodes ("root/BGAndSpinSound");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_BGAndSpinMusic = nodes [i].Attributes ["sound"].Value;
					}
				} else {
					m_BGAndSpinMusic = string.Empty;
				}
			} else {
				m_BGAndSpinMusic = string.Empty;
			}
			// Each element adds exactly three entries, in the order Wild_1, Wild_2, Wild_3, and
			// all three attributes are required. The list is cleared once before the loop, so two
			// MultiWild elements give six entries.
			nodes = m_xmlDoc.SelectNodes ("root/MultiWild");
			if(nodes!=null){
				m_MultiWild.Clear();
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_MultiWild.Add (nodes [i].Attributes ["Wild_1"].Value);
						m_MultiWild.Add (nodes [i].Attributes ["Wild_2"].Value);
						m_MultiWild.Add (nodes [i].Attributes ["Wild_3"].Value);
					}
				} else {
					m_MultiWild.Clear();
				}
			} else {
				m_MultiWild.Clear();
			}
			// The multiHigh attribute of MultiHigh fills m_MutilHigh.
			nodes = m_xmlDoc.SelectNodes ("root/MultiHigh");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_MutilHigh = nodes [i].Attributes ["multiHigh"].Value;
					}
				} else {
					m_MutilHigh = string.Empty;
				}
			} else {
				m_MutilHigh = string.Empty;
			}
			// The bonus attribute of the Bonus element fills m_NoBonus.
			nodes = m_xmlDoc.SelectNodes ("root/Bonus");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_NoBonus = nodes [i].Attributes ["bonus"].Value;
					}
				} else {
					m_NoBonus = string.Empty;
				}
			} else {
				m_NoBonus = string.Empty;
			}
			nodes = m_xmlDoc.SelectNodes ("root/NewWildAnim");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_NewWildAnim = nodes [i].Attributes ["newWildAnim"].Value;
					}
				} else {
					m_NewWildAnim = string.Empty;
				}
			} else {
				m_NewWildAnim = string.Empty;
			}

			// The default here is -1, not 0. A config value of 0 is therefore stored as 0 and
			// differs from the no-element case.
			nodes = m_xmlDoc.SelectNodes ("root/BeforeBigWinEff");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_BeforeBigWinEff = int.Parse(nodes [i].Attributes ["BeforeBigWinEff"].Value);
					}
				} else {
					m_BeforeBigWinEff = -1;
				}
			} else {
				m_BeforeBigWinEff = -1;
			}
			// bar and point are required. collectBonus is optional and becomes empty for any
			// element that lacks it.
			nodes = m_xmlDoc.SelectNodes ("root/Diamonds");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_DiamondBarName = nodes [i].Attributes ["bar"].Value;
						m_DiamondPointName = nodes [i].Attributes ["point"].Value;

						if (nodes [i].Attributes ["collectBonus"] != null) {
							m_DiamondBonusName = nodes [i].Attributes ["collectBonus"].Value;
						} else {
							m_DiamondBonusName = string.Empty;
						}
					}
				} else {
					m_DiamondBarName = string.Empty;
					m_DiamondPointName = string.Empty;
					m_DiamondBonusName = string.Empty;
				}
			}else{
				m_DiamondBarName = string.Empty;
				m_DiamondPointName = string.Empty;
				m_DiamondBonusName = string.Empty;
			}

			// TurntableType is kept as the raw string and is not parsed.
			nodes = m_xmlDoc.SelectNodes ("root/TurntableType");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_TurntableType = nodes [i].Attributes ["TurntableType"].Value;
					}
				} else {
					m_TurntableType = string.Empty;
				}
			} else {
				m_TurntableType = string.Empty;
			}
			// The WildScattar attribute name matches its element name exactly, including case.
			nodes = m_xmlDoc.SelectNodes ("root/WildScattar");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_WildScattar = nodes [i].Attributes ["WildScattar"].Value;
					}
				} else {
					m_WildScattar = string.Empty;
				}
			} else {
				m_WildScattar = string.Empty;
			}
			// respin is required and respinLab is optional. A missing respinLab empties the field
			// for that element.
			nodes = m_xmlDoc.SelectNodes ("root/Respin");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_Respin = nodes [i].Attributes ["respin"].Value;
						if (nodes [i].Attributes ["respinLab"] != null) {
							m_RespinLab = nodes [i].Attributes ["respinLab"].Value;
						} else {
							m_RespinLab = string.Empty;
						}
					}
				} else {
					m_Respin = string.Empty;
					m_RespinLab = string.Empty;
				}
			} else {
				m_Respin = string.Empty;
				m_RespinLab = string.Empty;
			}
			// NewAnim's newAnim attribute fills m_New256.
			nodes = m_xmlDoc.SelectNodes ("root/NewAnim");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_New256 = nodes [i].Attributes ["newAnim"].Value;
					}
				} else {
					m_New256 = string.Empty;
				}
			} else {
				m_New256 = string.Empty;
			}
			// The reveal attribute is required on each Reveal element.
			nodes = m_xmlDoc.SelectNodes ("root/Reveal");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_Reveal = nodes [i].Attributes ["reveal"].Value;
					}
				} else {
					m_Reveal = string.Empty;
				}
			} else {
				m_Reveal = string.Empty;
			}
			// compassWild and compassNorth are both required on every CompassWild element.
			nodes = m_xmlDoc.SelectNodes ("root/CompassWild");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_CompassWild = nodes [i].Attributes ["compassWild"].Value;
						m_CompassWildNorth = nodes [i].Attributes ["compassNorth"].Value;
					}
				} else {
					m_CompassWild = string.Empty;
					m_CompassWildNorth = string.Empty;
				}
			} else {
				m_CompassWild = string.Empty;
				m_CompassWildNorth = string.Empty;
			}
			// freeSpinType and freeSpinEff are both required and must parse as ints. pandaSpc and
			// changeWild are optional strings. When no element exists, all four fields are reset
			// and the now-empty panda value is logged with a suffix.
			nodes = m_xmlDoc.SelectNodes ("root/FreeSpinEff");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_FreeSpinSelectType = int.Parse(nodes [i].Attributes ["freeSpinType"].Value);
						m_FreeSpinSelectEffType =int.Parse(nodes [i].Attributes ["freeSpinEff"].Value);
						if (nodes [i].Attributes ["pandaSpc"] != null) {
							m_pandaSpcType = nodes [i].Attributes ["pandaSpc"].Value;
						}else{
							m_pandaSpcType=string.Empty;
						}
						if (nodes [i].Attributes ["changeWild"] != null) {
							m_FreeSpinChangeWild = nodes [i].Attributes ["changeWild"].Value;
						}else{
							m_FreeSpinChangeWild=string.Empty;
						}
					}
				} else {
					m_FreeSpinSelectType = 0;
					m_FreeSpinSelectEffType = 0;
					m_pandaSpcType=string.Empty;
					m_FreeSpinChangeWild=string.Empty;
					Debuger.Log(m_pandaSpcType+"_88");
				}
			} else {
				m_FreeSpinSelectType = 0;
				m_FreeSpinSelectEffType = 0;
				m_pandaSpcType=string.Empty;
				m_FreeSpinChangeWild=string.Empty;
				Debuger.Log(m_pandaSpcType+"_88");
			}
			nodes = m_xmlDoc.SelectNodes ("root/NtoNWild");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_NtoNWild = nodes [i].Attributes ["NtoNWild"].Value;
					}
				} else {
					m_NtoNWild = string.Empty;
				}
			} else {
				m_NtoNWild = string.Empty;
			}
			// Each LineMultiple match is logged as it is read.
			nodes = m_xmlDoc.SelectNodes ("root/LineMultiple");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_LineMultipe = nodes [i].Attributes ["LineMultiple"].Value;
						Debuger.Log(m_LineMultipe+"lineM");
					}
				} else {
					m_LineMultipe = string.Empty;
				}
			} else {
				m_LineMultipe = string.Empty;
			}
			// The list is cleared only when at least one element exists, and then entries from
			// every element accumulate. m_MiddleBigIcon keeps only the last element's raw string.
			// For example, "a,b" then "c" leave the list as ["a","b","c"] and m_MiddleBigIcon as
			// "c".
			nodes = m_xmlDoc.SelectNodes ("root/MiddleBigIcon");
			if (nodes != null) {
				if (nodes.Count > 0) {
					m_MiddleBigIconAnimList.Clear ();
					for (int i = 0; i < nodes.Count; i++) {
						m_MiddleBigIcon = nodes [i].Attributes ["middleBigIcon"].Value;
						string[] strlist = m_MiddleBigIcon.Split (',');
						for (int j = 0; j < strlist.Length; j++) {
							m_MiddleBigIconAnimList.Add (strlist [j]);
						}
					}
				} else {
					m_MiddleBigIcon = string.Empty;
					m_MiddleBigIconAnimList.Clear ();
				}
			} else {
				m_MiddleBigIcon = string.Empty;
				m_MiddleBigIconAnimList.Clear ();
			}
			// The wildAnim attribute is required on each WildAnim element.
			nodes = m_xmlDoc.SelectNodes ("root/WildAnim");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_WildAnim = nodes [i].Attributes ["wildAnim"].Value;
					}
				} else {
					m_WildAnim = string.Empty;
				}
			} else {
				m_WildAnim = string.Empty;
			}
			// JackPot's jackPot attribute fills m_JackPotBarName.
			nodes = m_xmlDoc.SelectNodes ("root/JackPot");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_JackPotBarName = nodes [i].Attributes ["jackPot"].Value;
					}
				} else {
					m_JackPotBarName = string.Empty;
				}
			} else {
				m_JackPotBarName = string.Empty;
			}
			// Both ALLJackPot attributes are optional, and each one missing from an element gives
			// an empty field. Note the spellings: the element is ALLJackPot and the attributes are
			// alljackPot and alljackPotType.
			nodes = m_xmlDoc.SelectNodes ("root/ALLJackPot");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						if (nodes [i].Attributes ["alljackPot"] != null) {
							m_AllJackPotNmae = nodes [i].Attributes ["alljackPot"].Value;
						} else {
							m_AllJackPotNmae = string.Empty;
						}
						if (nodes [i].Attributes ["alljackPotType"] != null) {
							m_AllJackPotBonusType = nodes [i].Attributes ["alljackPotType"].Value;
						} else {
							m_AllJackPotBonusType = string.Empty;
						}
					}
				} else {
					m_AllJackPotNmae = string.Empty;
					m_AllJackPotBonusType = string.Empty;
				}
			} else {
				m_AllJackPotNmae = string.Empty;
				m_AllJackPotBonusType = string.Empty;
			}
			// oneJackPot is required. JackPotType is an optional int that defaults to 0, so it
			// throws only when present and not numeric.
			nodes = m_xmlDoc.SelectNodes ("root/OneJackPot");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_OneJackPotName = nodes [i].Attributes ["oneJackPot"].Value;
						if (nodes [i].Attributes ["JackPotType"] != null) {
							m_OneJackPotType = int.Parse(nodes [i].Attributes ["JackPotType"].Value);
						} else {
							m_OneJackPotType = 0;
						}
						if (nodes [i].Attributes ["doubleJackPot"] != null) {
							// Each comma-separated entry must parse as an int: "3,7" gives 3 and 7, in
							// place of an earlier read's icons.
							m_DoubleJackPotIconList.Clear ();
							string[] strOne = nodes [i].Attributes ["doubleJackPot"].Value.Split (',');
							for (int j = 0; j < strOne.Length; j++) {
								m_DoubleJackPotIconList.Add (int.Parse(strOne[j]));
							}
						} else {
							m_DoubleJackPotIconList.Clear ();
						}
					}
				} else {
					m_OneJackPotType = 0;
					m_OneJackPotName = string.Empty;
					m_DoubleJackPotIconList.Clear ();
				}
			} else {
				m_OneJackPotType = 0;
				m_OneJackPotName = string.Empty;
				m_DoubleJackPotIconList.Clear ();
			}
			//TimeBar
			nodes = m_xmlDoc.SelectNodes ("root/TimeBar");
			// TimeBar's timeBar attribute fills m_TimeBarPlay.
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_TimeBarPlay = nodes [i].Attributes ["timeBar"].Value;
					}
				} else {
					m_TimeBarPlay = string.Empty;
				}
			} else {
				m_TimeBarPlay = string.Empty;
			}
			// dragons and dragonsAnim are both required. Each pass sets the two names from the
			// same element.
			nodes = m_xmlDoc.SelectNodes ("root/Dragons");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_DragonsBarName = nodes [i].Attributes ["dragons"].Value;
						m_DragonsAnimName= nodes [i].Attributes ["dragonsAnim"].Value;
					}
				} else {
					m_DragonsBarName = string.Empty;
					m_DragonsAnimName = string.Empty;
				}
			} else {
				m_DragonsBarName = string.Empty;
				m_DragonsAnimName = string.Empty;
			}

			// The freeSpinTurn value is stored as a string.
			nodes = m_xmlDoc.SelectNodes ("root/FreeSpinTurn");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_FreeSpinTurn = nodes [i].Attributes ["freeSpinTurn"].Value;
					}
				} else {
					m_FreeSpinTurn = string.Empty;
				}
			} else {
				m_FreeSpinTurn = string.Empty;
			}

			nodes = m_xmlDoc.SelectNodes ("root/HotSymbol");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_HotSymbol = nodes [i].Attributes ["hotSymbol"].Value;
					}
				} else {
					m_HotSymbol = string.Empty;
				}
			} else {
				m_HotSymbol = string.Empty;
			}

			// The positionBonus value is stored as a string.
			nodes = m_xmlDoc.SelectNodes ("root/PositionBonus");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_PositionBonus = nodes [i].Attributes ["positionBonus"].Value;
					}
				} else {
					m_PositionBonus = string.Empty;
				}
			} else {
				m_PositionBonus = string.Empty;
			}
			// The loop writes into the existing m_ChangeWildInfo field by field and does not build
			// a new value. Every listed field is written on each pass, so after the loop they all
			// come from the last ChangeWild element. id must parse as an int, and play is
			// required.
			nodes = m_xmlDoc.SelectNodes ("root/ChangeWild");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_ChangeWildInfo.id = int.Parse(nodes [i].Attributes ["id"].Value);
						if (nodes [i].Attributes ["active"] != null) {
							m_ChangeWildInfo.active =nodes [i].Attributes ["active"].Value;
						}else{
							m_ChangeWildInfo.active =string.Empty;
						}

						// shootOffset is read only when shoot is present, and in that case it is
						// required. An element with shoot but no shootOffset throws.
						if (nodes [i].Attributes ["shoot"] != null) {
							m_ChangeWildInfo.shoot = nodes [i].Attributes ["shoot"].Value;
							m_ChangeWildInfo.shootOffset = nodes [i].Attributes ["shootOffset"].Value;
						}else{
							m_ChangeWildInfo.shoot =string.Empty;
							m_ChangeWildInfo.shootOffset =string.Empty;
						}
						if (nodes [i].Attributes ["shootBoom"] != null) {
							m_ChangeWildInfo.shootBoom = nodes [i].Attributes ["shootBoom"].Value;
						}else{
							m_ChangeWildInfo.shootBoom =string.Empty;
						}
						if (nodes [i].Attributes ["shootThree"] != null) {
							m_ChangeWildInfo.shootThree = nodes [i].Attributes ["shootThree"].Value;
						}else{
							m_ChangeWildInfo.shootThree =string.Empty;
						}
						if (nodes [i].Attributes ["wonderlandSpc"] != null) {
							m_ChangeWildInfo.WonderlandSpc = nodes [i].Attributes ["wonderlandSpc"].Value;
						}else{
							m_ChangeWildInfo.WonderlandSpc =string.Empty;
						}
						if (nodes [i].Attributes ["freeSpinWild"] != null) {
							m_ChangeWildInfo.FreeSpinWild = nodes [i].Attributes ["freeSpinWild"].Value;
						}else{
							m_ChangeWildInfo.FreeSpinWild =string.Empty;
						}


						// play is read last. An element without it throws after the earlier fields
						// of m_ChangeWildInfo have already been overwritten.
						m_ChangeWildInfo.Play = nodes [i].Attributes ["play"].Value;


					}
				} else {
					// The same nine resets appear in both fallback branches, so with no element id
					// is 0 and every string is empty.
					m_ChangeWildInfo.id =0 ;
					m_ChangeWildInfo.active =string.Empty;
					m_ChangeWildInfo.shoot =string.Empty;
					m_ChangeWildInfo.shootOffset =string.Empty;
					m_ChangeWildInfo.shootBoom =string.Empty;
					m_ChangeWildInfo.shootThree =string.Empty;
					m_ChangeWildInfo.WonderlandSpc =string.Empty;
					m_ChangeWildInfo.FreeSpinWild =string.Empty;
					m_ChangeWildInfo.Play =string.Empty;
				}
			} else {
				m_ChangeWildInfo.id =0 ;
				m_ChangeWildInfo.active =string.Empty;
				m_ChangeWildInfo.shoot =string.Empty;
				m_ChangeWildInfo.shootOffset =string.Empty;
				m_ChangeWildInfo.shootBoom =string.Empty;
				m_ChangeWildInfo.shootThree =string.Empty;
				m_ChangeWildInfo.WonderlandSpc =string.Empty;
				m_ChangeWildInfo.FreeSpinWild =string.Empty;
				m_ChangeWildInfo.Play =string.Empty;
			}




			// All three RankWild attributes are optional. A missing id gives 0, and a missing
			// RankWildType or RankWildFree gives -1, the same values used when there is no element
			// at all.
			nodes = m_xmlDoc.SelectNodes ("root/RankWild");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						if (nodes [i].Attributes ["id"] != null) {
							m_ChangeWildInfo2.id=int.Parse(nodes [i].Attributes ["id"].Value);
						} else {
							m_ChangeWildInfo2.id=0;
						}
						if (nodes [i].Attributes ["RankWildType"] != null) {
							m_ChangeWildInfo2.ChangeWildEff = int.Parse(nodes [i].Attributes ["RankWildType"].Value);
						}else{
							m_ChangeWildInfo2.ChangeWildEff = -1	;
						}
						if (nodes [i].Attributes ["RankWildFree"] != null) {
							m_ChangeWildInfo2.ChangeWildFree = int.Parse(nodes [i].Attributes ["RankWildFree"].Value);
						}else{
							m_ChangeWildInfo2.ChangeWildFree = -1;
						}

					}
				} else {
					m_ChangeWildInfo2.id=0;
					m_ChangeWildInfo2.ChangeWildEff=-1;
					m_ChangeWildInfo2.ChangeWildFree=-1;
				}
			} else {
				m_ChangeWildInfo2.id=0;
				m_ChangeWildInfo2.ChangeWildEff=-1;
				m_ChangeWildInfo2.ChangeWildFree=-1;
			}


			// The BigRankWild attribute is required on each element.
			nodes = m_xmlDoc.SelectNodes ("root/BigRankWild");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_BigRankWild = nodes [i].Attributes ["BigRankWild"].Value;
					}
				} else {
					V_BigRankWild = string.Empty;
				}
			} else {
				V_BigRankWild = string.Empty;
			}


			// V_SpecShowImg was already emptied at the top. This block sets it again from the img
			// attribute of the last ShowSpec element.
			nodes = m_xmlDoc.SelectNodes ("root/ShowSpec");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_SpecShowImg = nodes [i].Attributes ["img"].Value;
					}
				} else {
					V_SpecShowImg = string.Empty;
				}
			} else {
				V_SpecShowImg = string.Empty;
			}

			// Only startPos3 is optional; start, startPos1, startPos2, end, endPos1, endPos2 and
			// endPos3 are required. The start fields are written first, so a missing end attribute
			// throws after the start fields have already changed.
			nodes = m_xmlDoc.SelectNodes ("root/FreeSpinAlert");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_FreeSpinStartBg = nodes [i].Attributes ["start"].Value;
						V_FreeSpinStartPosNum = nodes [i].Attributes ["startPos1"].Value;
						V_FreeSpinStartPosButton = nodes [i].Attributes ["startPos2"].Value;
						if (nodes [i].Attributes ["startPos3"] != null) {
							V_FreeSpinStartPosLab = nodes [i].Attributes ["startPos3"].Value;
						} else {
							V_FreeSpinStartPosLab = string.Empty;
						}
						V_FreeSpinEndBg = nodes [i].Attributes ["end"].Value;
						V_FreeSpinEndPosNum = nodes [i].Attributes ["endPos1"].Value;
						V_FreeSpinEndPosCoin = nodes [i].Attributes ["endPos2"].Value;
						V_FreeSpinEndPosButton = nodes [i].Attributes ["endPos3"].Value;
					}
				} else {
					V_FreeSpinStartBg = string.Empty;
					V_FreeSpinStartPosNum = string.Empty;
					V_FreeSpinStartPosButton = string.Empty;
					V_FreeSpinStartPosLab = string.Empty;
					V_FreeSpinEndBg = string.Empty;
					V_FreeSpinEndPosNum = string.Empty;
					V_FreeSpinEndPosCoin = string.Empty;
					V_FreeSpinEndPosButton = string.Empty;
				}
			} else {
				V_FreeSpinStartBg = string.Empty;
				V_FreeSpinStartPosNum = string.Empty;
				V_FreeSpinStartPosButton = string.Empty;
				V_FreeSpinStartPosLab = string.Empty;
				V_FreeSpinEndBg = string.Empty;
				V_FreeSpinEndPosNum = string.Empty;
				V_FreeSpinEndPosCoin = string.Empty;
				V_FreeSpinEndPosButton = string.Empty;
			}
			// FreeSpinRetrigger uses the same attribute names as FreeSpinAlert, start and
			// startPos1, but reads them from its own element into separate fields.
			nodes = m_xmlDoc.SelectNodes ("root/FreeSpinRetrigger");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_FreeSpinRetrigger = nodes [i].Attributes ["start"].Value;
						V_FreeSpinRetriggerNum = nodes [i].Attributes ["startPos1"].Value;
					}
				} else {
					V_FreeSpinRetrigger = string.Empty;
					V_FreeSpinRetriggerNum = string.Empty;
				}
			} else {
				V_FreeSpinRetrigger = string.Empty;
				V_FreeSpinRetriggerNum = string.Empty;
			}
			// Comb2x2 and Comb3x3 both read an attribute named Anim, each into its own member of
			// m_CombAnimInfo.
			nodes = m_xmlDoc.SelectNodes ("root/Comb2x2");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_CombAnimInfo.Same2x2 = nodes [i].Attributes ["Anim"].Value;
					}
				} else {
					m_CombAnimInfo.Same2x2 = string.Empty;
				}
			} else {
				m_CombAnimInfo.Same2x2 = string.Empty;
			}
			nodes = m_xmlDoc.SelectNodes ("root/Comb3x3");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_CombAnimInfo.Same3x3 = nodes [i].Attributes ["Anim"].Value;
					}
				} else {
					m_CombAnimInfo.Same3x3 = string.Empty;
				}
			} else {
				m_CombAnimInfo.Same3x3 = string.Empty;
			}
			// Both lists are cleared before the null check. bigAdminId is required and added for
			// every element, while bigEffId is added only when present. For example, the elements
			// (5, 2), (6, none) and (7, 3) give [5,6,7] and [2,3], so a position in one list need
			// not refer to the same element as that position in the other.
			nodes = m_xmlDoc.SelectNodes ("root/BigAdmin3_3");
			m_BigIconAdminInfoKeys.Clear ();
			m_BigIconAdminIndexKeys.Clear ();
			if(nodes!=null){
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {

						m_BigIconAdminInfoKeys.Add (int.Parse(nodes [i].Attributes ["bigAdminId"].Value));
						if (nodes[i].Attributes["bigEffId"]!= null) {
							m_BigIconAdminIndexKeys.Add (int.Parse(nodes [i].Attributes ["bigEffId"].Value));
						} 

					}
				} 

			}
			// The bigAdmin3_3Type value is stored as a string.
			nodes = m_xmlDoc.SelectNodes ("root/BigAdmin3_3Type");
			if(nodes!=null){
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						m_BigIconAdminEffType = nodes [i].Attributes ["bigAdmin3_3Type"].Value;
					}
				} else {
					m_BigIconAdminEffType = string.Empty;
				}
			}else{
				m_BigIconAdminEffType = string.Empty;
			}
			// Movie, rim and Audio are all required. They differ in case, and XML attribute names
			// are case-sensitive.
			nodes = m_xmlDoc.SelectNodes ("root/CombMovie");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_CombMovie = nodes[i].Attributes ["Movie"].Value;
						V_CombMovieRim =nodes[i].Attributes ["rim"].Value;
						V_AudioMovie=nodes[i].Attributes ["Audio"].Value;
					}
				} else {
					V_CombMovie = string.Empty;
					V_CombMovieRim = string.Empty;
					V_AudioMovie = string.Empty;
				}
			} else {
				V_CombMovie = string.Empty;
				V_CombMovieRim = string.Empty;
				V_AudioMovie = string.Empty;
			}
			// The movie attribute is required on each GameBack element.
			nodes = m_xmlDoc.SelectNodes ("root/GameBack");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_SlotsBackMovie = nodes[i].Attributes ["movie"].Value;
					}
				} else {
					V_SlotsBackMovie =string.Empty;
				}
			}else{
				V_SlotsBackMovie=string.Empty;
			}
			// wildStyle is parsed as an int and cast to EM_LockWildType; any integer is accepted
			// by the cast. With no element, the value is None.
			nodes = m_xmlDoc.SelectNodes ("root/LockWild");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_LockWildType = (EM_LockWildType)(int.Parse(nodes[i].Attributes ["wildStyle"].Value));
					}
				} else {
					V_LockWildType = EM_LockWildType.None;
				}
			}else{
				V_LockWildType =EM_LockWildType.None;
			}

			// music and freeSpin are both required on every BGMusic element.
			nodes = m_xmlDoc.SelectNodes ("root/BGMusic");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_BGSound = nodes[i].Attributes ["music"].Value;
						V_BGFreeSound =nodes[i].Attributes ["freeSpin"].Value;
					}
				} else {
					V_BGSound =string.Empty;
					V_BGFreeSound =string.Empty;
				}
			}else{
				V_BGSound=string.Empty;
				V_BGFreeSound=string.Empty;
			}

			// WinMusic's win attribute fills V_NoWin.
			nodes = m_xmlDoc.SelectNodes ("root/WinMusic");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_NoWin = nodes[i].Attributes ["win"].Value;
					}
				} else {
					V_NoWin = string.Empty;
				}
			}else{
				V_NoWin=string.Empty;
			}


			nodes = m_xmlDoc.SelectNodes ("root/FreeNotLongIcon");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_FreeNotLongIcon = nodes[i].Attributes ["freeNotLongIcon"].Value;
					}
				} else {
					V_FreeNotLongIcon = string.Empty;
				}
			}else{
				V_FreeNotLongIcon=string.Empty;
			}


			// spinbonus is required. The other four attributes are optional and have no fallback
			// inside the loop: when one is absent, its field keeps the value from an earlier
			// element or an earlier call. Only the no-element branches clear all five.
			nodes = m_xmlDoc.SelectNodes ("root/SpinBonus");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_SpinBonus = nodes[i].Attributes ["spinbonus"].Value;
						if (nodes[i].Attributes ["spinbonusSound"] != null) {
							V_SpinBonus2 = nodes[i].Attributes ["spinbonusSound"].Value;
						} 
						if (nodes[i].Attributes ["Main"] != null) {
							V_SpinBonusMain = nodes[i].Attributes ["Main"].Value;
						} 
						if (nodes[i].Attributes ["Anim"] != null) {
							V_SpinBonusAnim = nodes[i].Attributes ["Anim"].Value;
						} 
						if (nodes[i].Attributes ["Btn"] != null) {
							V_SpinBonusBtn = nodes[i].Attributes ["Btn"].Value;
						} 
					}
				} else {
					V_SpinBonus = string.Empty;
					V_SpinBonus2 = string.Empty;
					V_SpinBonusMain = string.Empty;
					V_SpinBonusAnim = string.Empty;
					V_SpinBonusBtn = string.Empty;
				}
			}else{
				V_SpinBonus=string.Empty;
				V_SpinBonus2 = string.Empty;
				V_SpinBonusMain = string.Empty;
				V_SpinBonusAnim = string.Empty;
				V_SpinBonusBtn = string.Empty;
			}


			// The enterSound attribute is required on each EnterSound element.
			nodes = m_xmlDoc.SelectNodes ("root/EnterSound");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_EnterSound = nodes[i].Attributes ["enterSound"].Value;
					}
				} else {
					V_EnterSound = string.Empty;
				}
			}else{
				V_EnterSound=string.Empty;
			}
			// MiniGameType is kept as a string and is not parsed.
			nodes = m_xmlDoc.SelectNodes ("root/MiniGameType");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_MiniGameType = nodes[i].Attributes ["MiniGameType"].Value;
					}
				} else {
					V_MiniGameType = string.Empty;
				}
			}else{
				V_MiniGameType=string.Empty;
			}

			// The element and attribute are spelled Mulitiply and mulitiply, and must match those
			// spellings.
			nodes = m_xmlDoc.SelectNodes ("root/Mulitiply");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_Mulitiply = nodes[i].Attributes ["mulitiply"].Value;
					}
				} else {
					V_Mulitiply = string.Empty;
				}
			}else{
				V_Mulitiply=string.Empty;
			}


			nodes = m_xmlDoc.SelectNodes ("root/Clone");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_Clone = nodes[i].Attributes ["clone"].Value;
					}
				} else {
					V_Clone = string.Empty;
				}
			}else{
				V_Clone=string.Empty;
			}


			// ChangeIcon's changeIcon attribute fills V_FreeSpinIconName.
			nodes = m_xmlDoc.SelectNodes ("root/ChangeIcon");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_FreeSpinIconName = nodes[i].Attributes ["changeIcon"].Value;
					}
				} else {
					V_FreeSpinIconName = string.Empty;
				}
			}else{
				V_FreeSpinIconName=string.Empty;
			}

			nodes = m_xmlDoc.SelectNodes ("root/ScattarExtra");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_ScattarExtra = nodes[i].Attributes ["scattarExtra"].Value;
					}
				} else {
					V_ScattarExtra = string.Empty;
				}
			}else{
				V_ScattarExtra=string.Empty;
			}

			// ChangeBG's freeSpin attribute fills V_FreeSpinResName.
			nodes = m_xmlDoc.SelectNodes ("root/ChangeBG");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_FreeSpinResName = nodes[i].Attributes ["freeSpin"].Value;

					}
				} else {
					V_FreeSpinResName = string.Empty;

				}
			}else{
				V_FreeSpinResName=string.Empty;

			}



			// ChangeBGEff's freeSpinEff attribute fills V_FreeSpinResNameEff.
			nodes = m_xmlDoc.SelectNodes ("root/ChangeBGEff");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						V_FreeSpinResNameEff = nodes[i].Attributes ["freeSpinEff"].Value;

					}
				} else {
					V_FreeSpinResNameEff = string.Empty;

				}
			}else{
				V_FreeSpinResNameEff=string.Empty;

			}


			// All three attributes are optional. Each one missing from an element becomes empty
			// for that element.
			nodes = m_xmlDoc.SelectNodes ("root/ChangeBGEffOnce");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						if (nodes [i].Attributes ["freeSpinEffOnce"] != null) {
							V_FreeSpinResNameEffOnce = nodes [i].Attributes ["freeSpinEffOnce"].Value;
						}else{
							V_FreeSpinResNameEffOnce=string.Empty;
						}
						if (nodes [i].Attributes ["freeSpinEffOnceOld"] != null) {
							V_FreeSpinResNameEffOnceOld = nodes [i].Attributes ["freeSpinEffOnceOld"].Value;
						}else{
							V_FreeSpinResNameEffOnceOld=string.Empty;
						}
						if (nodes [i].Attributes ["miniGameEffOnce"] != null) {
							V_MiniGameNameEffOnce = nodes [i].Attributes ["miniGameEffOnce"].Value;
						}else{
							V_MiniGameNameEffOnce=string.Empty;
						}
					}
				} else {
					V_FreeSpinResNameEffOnce = string.Empty;
					V_MiniGameNameEffOnce = string.Empty;
					V_FreeSpinResNameEffOnceOld=string.Empty;

				}
			}else{
				V_FreeSpinResNameEffOnce=string.Empty;
				V_MiniGameNameEffOnce=string.Empty;
				V_FreeSpinResNameEffOnceOld=string.Empty;
			}

			// boxAnim is an optional int that defaults to 0 and is logged when read. boxAnimNew is
			// an optional string.
			nodes = m_xmlDoc.SelectNodes ("root/BoxAnim");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						if (nodes [i].Attributes ["boxAnim"] != null) {
							V_BoxAnimType = int.Parse(nodes [i].Attributes ["boxAnim"].Value);
							Debuger.Log("V_BoxAnimType"+V_BoxAnimType);
						}else{
							V_BoxAnimType=0;
						}

						if(nodes [i].Attributes ["boxAnimNew"] != null) {
							V_BoxAnimTypeNew =nodes [i].Attributes ["boxAnimNew"].Value;
						}else{
							V_BoxAnimTypeNew=string.Empty;
						}


					}
				} else {
					V_BoxAnimType = 0;
					V_BoxAnimTypeNew=string.Empty;

				}
			}else{
				V_BoxAnimType=0;
				V_BoxAnimTypeNew=string.Empty;

			}
			// Unlike the other blocks, StandWild reads elements by position. All eight names are
			// emptied first; element 0 fills the plain fields and element 1 fills the fields
			// ending in 1. Any third or later element is ignored. Each element that is read needs
			// active0, active1, active2 and loop.
			nodes = m_xmlDoc.SelectNodes ("root/StandWild");
			if (nodes != null) {
				V_ZeroResName = string.Empty;
				V_OneResName = string.Empty;
				V_TwoResName = string.Empty;
				V_LoopResName = string.Empty;
				V_ZeroResName1 = string.Empty;
				V_OneResName1 = string.Empty;
				V_TwoResName1 = string.Empty;
				V_LoopResName1 = string.Empty;

				if (nodes.Count > 0) {
					// With exactly one element, the fields ending in 1 stay empty from the reset
					// above.
					if (nodes.Count == 1) {
						V_ZeroResName = nodes [0].Attributes ["active0"].Value;
						V_OneResName = nodes [0].Attributes ["active1"].Value;
						V_TwoResName = nodes [0].Attributes ["active2"].Value;
						V_LoopResName = nodes [0].Attributes ["loop"].Value;
					} else {
						V_ZeroResName = nodes [0].Attributes ["active0"].Value;
						V_OneResName = nodes [0].Attributes ["active1"].Value;
						V_TwoResName = nodes [0].Attributes ["active2"].Value;
						V_LoopResName = nodes [0].Attributes ["loop"].Value;


						V_ZeroResName1 = nodes [1].Attributes ["active0"].Value;
						V_OneResName1 = nodes [1].Attributes ["active1"].Value;
						V_TwoResName1 = nodes [1].Attributes ["active2"].Value;
						V_LoopResName1 = nodes [1].Attributes ["loop"].Value;
					}
				} else {
					V_ZeroResName = string.Empty;
					V_OneResName = string.Empty;
					V_TwoResName = string.Empty;
					V_LoopResName = string.Empty;

					V_ZeroResName1 = string.Empty;
					V_OneResName1 = string.Empty;
					V_TwoResName1 = string.Empty;
					V_LoopResName1 = string.Empty;
				}
			} else {
				V_ZeroResName = string.Empty;
				V_OneResName = string.Empty;
				V_TwoResName = string.Empty;
				V_LoopResName = string.Empty;

				V_ZeroResName1 = string.Empty;
				V_OneResName1 = string.Empty;
				V_TwoResName1 = string.Empty;
				V_LoopResName1 = string.Empty;
			}

				
			// Every SpeedUp attribute is optional. ScattarNum stays a string and is not parsed
			// here; it defaults to the text "0".
			nodes = m_xmlDoc.SelectNodes ("root/SpeedUp");
			if (nodes != null) {
				if (nodes.Count > 0) {
					for (int i = 0; i < nodes.Count; i++) {
						if (nodes [i].Attributes ["speedUp"] != null) {
							V_SpeedUpAnimName=nodes [i].Attributes ["speedUp"].Value;
						}else{
							V_SpeedUpAnimName=string.Empty;
						}
						if (nodes [i].Attributes ["speedSound"] != null) {
							V_SpeedUpSoundName=nodes [i].Attributes ["speedSound"].Value;
						}else{
							V_SpeedUpSoundName=string.Empty;
						}
						if (nodes [i].Attributes ["speedFiveSound"] != null) {
							V_SpeedFiveSoundName=nodes [i].Attributes ["speedFiveSound"].Value;
						}else{
							V_SpeedFiveSoundName=string.Empty;
						}
						if (nodes [i].Attributes ["ScattarNum"] != null) {
							V_SpeedScattarNum=nodes [i].Attributes ["ScattarNum"].Value;
						}else{
							V_SpeedScattarNum="0";
						}
						if (nodes [i].Attributes ["speedUpType"] != null) {
							V_SpeedUpType=nodes [i].Attributes ["speedUpType"].Value;
						}else{
							V_SpeedUpType=string.Empty;
						}
						if (nodes [i].Attributes ["firstSpeedUp"] != null) {
							V_FirstSpeedUpAnimName=nodes [i].Attributes ["firstSpeedUp"].Value;
						}else{
							V_FirstSpeedUpAnimName=string.Empty;
						}

						if (nodes [i].Attributes ["firstSpeedUp2"] != null) {
							V_FirstSpeedUpAnimName2=nodes [i].Attributes ["firstSpeedUp2"].Value;
						}else{
							V_FirstSpeedUpAnimName2=string.Empty;
						}

						if (nodes [i].Attributes ["firstSpeedUpNew"] != null) {
							V_FirstSpeedUpAnimNameNew=nodes [i].Attributes ["firstSpeedUpNew"].Value;
						}else{
							V_FirstSpeedUpAnimNameNew=string.Empty;
						}
					}
				} else {
					V_SpeedUpAnimName=string.Empty;
					V_SpeedUpSoundName=string.Empty;
					V_SpeedFiveSoundName=string.Empty;
					V_SpeedScattarNum="0";
					V_SpeedUpType=string.Empty;
					V_FirstSpeedUpAnimName=string.Empty;
					V_FirstSpeedUpAnimName2=string.Empty;
					V_FirstSpeedUpAnimNameNew=string.Empty;
				}


				// This query sits inside the SpeedUp null check, so it runs only when the SpeedUp
				// selection was non-null, whether or not that selection held any elements. A null
				// result for NoBonusSpeed itself leaves V_NoBonusSpeed unchanged.
				nodes = m_xmlDoc.SelectNodes ("root/NoBonusSpeed");
				if (nodes != null) {
					if (nodes.Count > 0) {
						for (int i = 0; i < nodes.Count; i++) {
							if (nodes [i].Attributes ["noBonusSpeed"] != null) {
								V_NoBonusSpeed = nodes [i].Attributes ["noBonusSpeed"].Value;
							} else {
								V_NoBonusSpeed = string.Empty;

							}
						}
					} else {
						V_NoBonusSpeed = string.Empty;

					}
				}

			}
		}else{
			// Reached only when no SlotsSet string was found. By this point the long-icon table
			// and V_SpecShowImg have already been emptied at the top of the method.
			ResetSpecRuleVal ();
		}
	}
}
