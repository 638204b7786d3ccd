/*
 * Runs a five-reel slot level with door symbols, three-part big symbols on the outer reels and a
 * one-spin respin. GetDeck draws a deck of symbol indices from each reel's weighted choice table,
 * stored flat as RowCount * reel + row. At spin end PreCheckWin either starts a respin, which
 * makes the middle-reel doors sticky and redraws their cells, or collects door cells for
 * animation. CheckTigerDragonPayWaysWin scores ways wins. Simulation replays many spins offline,
 * taking the bSimulationFlag paths that rewrite doors in the deck directly. The static fields
 * m_listAllDoorSymbols, m_bRespinStartFlag and m_nSimulationDoorExtra carry state between these
 * calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace DalnoTo
{
    public class TigerDragonFunc
	{
		/// <summary>
		/// Counts doors redrawn during simulated respins; Simulation resets it and reports it as an
		/// average per winning respin.
		/// </summary>
		public static int m_nSimulationDoorExtra = 0;
		/// <summary>
		/// Flat deck indices of non-sticky door cells from the last live
		/// CheckTigerDragonDoorSymbols call; cleared on every call, even for other levels.
		/// </summary>
		public static List<int> m_listAllDoorSymbols = new List<int> ();


		public TigerDragonFunc ()
		{
		}



		/// <summary>
		/// Picks one symbol index from 0 to 10 (Range's int upper bound is exclusive) to stand in
		/// for doors. A pick of 3 or 4 is redrawn once with a chance set by the return-rate type,
		/// and the redraw may land on 3 or 4 again. Example: Rate50, first pick 3, rand 12 &lt; 20,
		/// so a fresh 0..10 value is returned.
		/// </summary>
		public static int GetReplaceDoorSymbolID ()
		{
			int ret = UnityEngine.Random.Range (0, 11);
			// Default 10 percent covers every rate type not listed below.
			int percent = 10;
			SlotsGame game = SlotsGame.instance;
			if (game.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate300) {
				percent = 10;
			} else if (game.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate140) {
				percent = 10;
			} else if (game.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate50) {
				percent = 20;
			} else if (game.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate70) {
				percent = 15;
			}

			if (ret == 3 || ret == 4) {
				int rand = UnityEngine.Random.Range (0, 100);
				if (rand < percent) {
					ret = UnityEngine.Random.Range (0, 11);
				}
			}

			return ret;
		}


		/// <summary>
		/// Simulation mode writes one shared replacement index into every door cell. Live mode
		/// leaves the deck unchanged and records door cells that are not sticky, for the door
		/// animation. Only the first m_nReelRow rows of each reel are scanned.
		/// </summary>
		public static void CheckTigerDragonDoorSymbols (ref List<int> deck, bool bSimulationFlag = false)
		{
			m_listAllDoorSymbols.Clear ();
			SlotsGame game = SlotsGame.instance;
			if (game.m_enumLevelType != enumLEVELTYPE.enumLevelType_TigerDragon) {
				return;
			}

			// Drawn once before the loop, so every door in this deck becomes the same symbol.
			int nReplaceSymbolIdx = GetReplaceDoorSymbolID ();

			for (int i = 0; i < game.Reels.Count; ++i) {
				int nReelRow = game.Reels [i].m_nReelRow;
				for (int j = 0; j < nReelRow; ++j) {
					int tempIndex = game.RowCount * i + j;
					int tempID = deck [tempIndex];
					SymbolType tempType = game.GetSymbol (tempID).type;

					if (tempType != SymbolType.TigerDragonDoor) {
						continue;
					}


					if (bSimulationFlag) {
						deck [tempIndex] = nReplaceSymbolIdx;
					} else {
						int pos;
						bool isSticky = game.Reels [i].isStickyPos (j, out pos);
						if (!isSticky) {
							m_listAllDoorSymbols.Add (tempIndex);
						}
					}


				}
			}
		}

		/// <summary>
		/// Needs a type code from 23001 to 23003 in rows 0..2 of reel 0 and one from 23004 to 23006
		/// in rows 0..2 of reel 4. For the first match on each side, the out value is row minus the
		/// code's offset in its range. Example: 23002 found at row 0 gives -1. A side with no match
		/// keeps -100.
		/// </summary>
		private static bool isRespinDeck (ref List<int> deck, out int nLeftValue, out int nRightValue)
		{
			nLeftValue = -100;
			nRightValue = -100;

			SlotsGame game = SlotsGame.instance;

			bool bNotInRespinLeft = false;
			bool bNotInRespinRight = false;



			for (int j = 0; j < 3; ++j) {
				int tempIndex = game.RowCount * 0 + j;
				int tempID = (int)game.GetSymbol (deck [tempIndex]).type;

				if (tempID >= 23001 && tempID <= 23003) {
					bNotInRespinLeft = true;

					int n = tempID - 23001;
					nLeftValue = j - n;
					break;
				}
			}

			for (int j = 0; j < 3; ++j) {
				int tempIndex = game.RowCount * 4 + j;
				int tempID = (int)game.GetSymbol (deck [tempIndex]).type;

				if (tempID >= 23004 && tempID <= 23006) {
					bNotInRespinRight = true;

					int n = tempID - 23004;
					nRightValue = j - n;
					break;
				}
			}

			bool result = bNotInRespinLeft && bNotInRespinRight;
			if (!result) {
				return false;
			}

			return true;			
		}

		/// <summary>
		/// Starts a respin when the level is TigerDragon, no respin is running and isRespinDeck
		/// accepts the deck. Returns false with nothing changed otherwise.
		/// </summary>
		public static bool CheckRespinDeckAndStickyDoorSymbol (ref List<int> deck)
		{
			SlotsGame game = SlotsGame.instance;
			if (game.m_enumLevelType != enumLEVELTYPE.enumLevelType_TigerDragon) {
				return false;
			}

			if (game.gameResult.InReSpin ()) {
				return false;
			}

			int nLeftValue, nRightValue;
			bool bResult = isRespinDeck (ref deck, out nLeftValue, out nRightValue);
			if (!bResult) {
				return false;
			}

			// The row offsets from isRespinDeck are handed to the level UI.
			TigerDragonLevelUI.m_nRespinLeftMoveValue = nLeftValue;
			TigerDragonLevelUI.m_nRespinRightMoveValue = nRightValue;


			// A single respin: ReSpinTotalCount 1 and the count reset. PreCheckWin closes it on
			// its next call through m_bRespinStartFlag.
			game.gameResult.ReSpinCount = 0;
			game.gameResult.ReSpinTotalCount = 1;
			game.gameResult.m_bRespinCompletedFlag = false;	

			m_bRespinStartFlag = true;


			// Only the middle reels (1 to Count-2) are scanned. The outer reels never get sticky
			// doors here.
			for (int i = 1; i <= game.Reels.Count - 2; ++i) {

				int nReelRow = game.Reels [i].m_nReelRow;
				for (int j = 0; j < nReelRow; ++j) {
					int tempIndex = game.RowCount * i + j;
					int tempID = deck [tempIndex];
					SymbolType tempType = game.GetSymbol (tempID).type;

					if (tempType != SymbolType.TigerDragonDoor) {
						continue;
					}

					// The door's GameObject leaves the reel for the sticky container and is drawn
					// at sorting order -4. The reel slot then gets a new pooled object, so the
					// reel and the sticky list never share one object.
					GameObject doorObj = game.Reels [i].Symbols [j];

					SpriteRenderer spr = doorObj.GetComponentInChildren<SpriteRenderer> ();
					spr.sortingOrder = -4;
					doorObj.transform.SetParent (game.m_goStickySymbolsDir.transform);
					doorObj.transform.localScale = Vector3.one;
					doorObj.transform.position = game.Reels [i].Symbols [j].transform.position;



					StickySymbol stick = new StickySymbol (doorObj, tempType, j);
					game.Reels [i].m_listStickySymbol.Add (stick);


					// The freed cell gets a uniformly random symbol from 0 to 10, not a
					// reel-weighted draw, and the deck is updated to match.
					int currentIdx = UnityEngine.Random.Range (0, 11);
					Symbol symbol = game.GetSymbol (currentIdx);
					GameObject gameObject = SymbolObjectPool.Spawn (symbol.prfab);

					gameObject.transform.SetParent (game.Reels [i].tr);
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.localPosition = game.Reels [i].SymbolPos [j];

					game.Reels [i].Symbols [j] = gameObject;

					deck [tempIndex] = currentIdx;
				
				}

			}

			return true;
		}



		/// <summary>
		/// Simulation counterpart of the respin trigger. It does not check InReSpin. The outer
		/// reels become the two big symbols, every middle-reel door becomes one replacement index,
		/// and every other middle cell is redrawn from its reel's weights.
		/// </summary>
		public static bool CheckSimulationRespinDeck (ref List<int> deck)
		{
			SlotsGame game = SlotsGame.instance;
			if (game.m_enumLevelType != enumLEVELTYPE.enumLevelType_TigerDragon) {
				return false;
			}




			bool bResult = false;

			int a, b;
			bResult = isRespinDeck (ref deck, out a, out b);
			if (!bResult) {
				return false;
			}

			initRespinDeckReel0reel4 (ref deck);


			// Non-door cells are gathered first and redrawn after the door pass. A redrawn door
			// therefore still counts as new rather than as a carried door.
			List<int> listRehangeIndexs = new List<int> ();

			int nReplaceSymbolIdx = GetReplaceDoorSymbolID ();
			int doorSymbolIdx = game.GetSymbolIdxByType (SymbolType.TigerDragonDoor);
			for (int i = 1; i <= game.Reels.Count - 2; ++i) {

				int nReelRow = game.Reels [i].m_nReelRow;
				for (int j = 0; j < nReelRow; ++j) {
					int tempIndex = game.RowCount * i + j;
					int tempID = deck [tempIndex];
					SymbolType tempType = game.GetSymbol (tempID).type;

					if (tempType != SymbolType.TigerDragonDoor) {
						listRehangeIndexs.Add (tempIndex);
					} else {
						deck [tempIndex] = nReplaceSymbolIdx;
					}
				}

			}



			for (int i = 0; i < listRehangeIndexs.Count; ++i) {
				int idx = listRehangeIndexs [i];

				// The reel is recovered from the flat index, e.g. index 7 with RowCount 4 gives
				// reel 1.
				int reelIdx = idx / game.RowCount;
				int rand = UnityEngine.Random.Range (0, game.choice [reelIdx].ValueTotal);
				int iRes = game.choice [reelIdx].Choice (rand);

				deck [idx] = iRes;


				// A redrawn door also takes the replacement symbol and is counted as an extra
				// door.
				if (iRes == doorSymbolIdx) {
					deck [idx] = nReplaceSymbolIdx;
					m_nSimulationDoorExtra++;
				}

			}

			listRehangeIndexs.Clear ();

			return true;
		}



		/// <summary>
		/// Writes the three parts of each big symbol into rows 0..2 of reel 0 (BigA3A) and reel 4
		/// (BigA3B). It assumes at least three rows and five reels.
		/// </summary>
		private static void initRespinDeckReel0reel4 (ref List<int> deck)
		{
			SlotsGame game = SlotsGame.instance;

			int idx0 = game.RowCount * 0;
			int idx1 = game.RowCount * 0 + 1;
			int idx2 = game.RowCount * 0 + 2;

			int idx3 = game.RowCount * 4;
			int idx4 = game.RowCount * 4 + 1;
			int idx5 = game.RowCount * 4 + 2;

			deck [idx0] = game.GetSymbolIdxByType (SymbolType.BigA3A_1);
			deck [idx1] = game.GetSymbolIdxByType (SymbolType.BigA3A_2);
			deck [idx2] = game.GetSymbolIdxByType (SymbolType.BigA3A_3);

			deck [idx3] = game.GetSymbolIdxByType (SymbolType.BigA3B_1);
			deck [idx4] = game.GetSymbolIdxByType (SymbolType.BigA3B_2);
			deck [idx5] = game.GetSymbolIdxByType (SymbolType.BigA3B_3);
		}




		/// <summary>
		/// The deck always holds Reels.Count * RowCount entries, filled reel by reel. bFreeSpinFlag
		/// is not read.
		/// </summary>
		public static List<int> GetDeck (bool bFreeSpinFlag)
		{
			List<int> deck = new List<int> ();

			SlotsGame game = SlotsGame.instance;

			for (int i = 0; i < game.Reels.Count; ++i) {
				for (int j = 0; j < game.RowCount; ++j) {
					int rand = UnityEngine.Random.Range (0, game.choice [i].ValueTotal);
					int iRes = game.choice [i].Choice (rand);

					deck.Add (iRes);
				}
			}



			// check if respin
			int a, b;
			bool bResult = isRespinDeck (ref deck, out a, out b);
			if (bResult) {
				// i takes only the values 0 and 4, the two outer reels.
				for (int i = 0; i <= 4; i += 4) {
					int nReelRow = game.Reels [i].m_nReelRow;
					for (int j = 0; j < nReelRow; ++j) {
						int tempIndex = game.RowCount * i + j;
						int tempID = deck [tempIndex];
						SymbolType tempType = game.GetSymbol (tempID).type;

						if (tempType != SymbolType.Scatter) {
							continue;
						}

						// if scatter, make different random deck
						while ((int)tempType != 0) {
							int rand = UnityEngine.Random.Range (0, game.choice [i].ValueTotal);
							tempID = game.choice [i].Choice (rand);
							tempType = game.GetSymbol (tempID).type;
						}

						deck [tempIndex] = tempID;
					}
				}
			}


			bool bInReSpin = game.gameResult.InReSpin ();

			// During a respin the outer reels are forced to the big symbols. Otherwise any
			// big-symbol part 1 or 2 is completed downward.
			if (bInReSpin) {
				initRespinDeckReel0reel4 (ref deck);
			} else {
				CheckDeckReel0Reel4BigSymbol (ref deck);
			}



			// The one-scatter-per-reel rule is applied only when LevelCommonFunctions enables it
			// for this level.
			bool isOnlyOneScatter = LevelCommonFunctions.isOnlyOneScatterInReel (game.m_enumLevelType);
			if (!isOnlyOneScatter) {
				return deck;
			}



			LevelCommonFunctions.CheckDeckOneScatterInReel (ref deck);

			return deck;
		}



		/// <summary>
		/// For the first and last reel, walking rows top to bottom: a part 1 or part 2 makes the
		/// cell below the next part, by enum value + 1. Writing in order makes the fix cascade.
		/// Example: part 1 at row 0 forces part 2 at row 1, then part 3 at row 2. A part 3 in the
		/// last row stays as is.
		/// </summary>
		private static void CheckDeckReel0Reel4BigSymbol (ref List<int> deck)
		{
			SlotsGame game = SlotsGame.instance;
			for (int i = 0; i < game.Reels.Count; ++i) {

				if (i != 0 && i != game.Reels.Count - 1) {
					continue;
				}

				for (int j = 1; j < game.RowCount; ++j) {
					int preIdx = deck [game.RowCount * i + j - 1];
					SymbolType preSymbolType = game.GetSymbol (preIdx).type;
					if ((preSymbolType == SymbolType.BigA3A_1) ||
					    (preSymbolType == SymbolType.BigA3A_2)) {
						
						int nextType = (int)preSymbolType + 1;
						int idx = game.GetSymbolIdxByType ((SymbolType)nextType);

						deck [game.RowCount * i + j] = idx;
					}


					if ((preSymbolType == SymbolType.BigA3B_1) ||
					    (preSymbolType == SymbolType.BigA3B_2)) {

						int nextType = (int)preSymbolType + 1;
						int idx = game.GetSymbolIdxByType ((SymbolType)nextType);

						deck [game.RowCount * i + j] = idx;
					}
				}
			}
		}






		/// <summary>
		/// Reads the symbol at index m_nReelRow + m_nAddSymbolNums - 1 of the reel's current strip.
		/// The reel may start only if that type code is below 23001 or exactly 23003 or 23006. A
		/// true result also sets m_bHasStartDectFlag.
		/// </summary>
		public static bool isReelCanStartDeck (int nReelID)
		{
			SlotsGame game = SlotsGame.instance;
			SlotsReel reel = game.Reels [nReelID];
			int nReelIndex = reel.m_nReelRow + reel.m_nAddSymbolNums - 1;
			int ID = reel.m_curSymbolIds [nReelIndex];
			SymbolType tempType = SlotsGame.instance.GetSymbol (ID).type;
			int tempid = (int)tempType;
			if (tempid < 23001 || tempid == 23003 || tempid == 23006) {
				reel.m_bHasStartDectFlag = true;
				return true;
			}
			return false;
		}



		/// <summary>
		/// Same part-completion rule as CheckDeckReel0Reel4BigSymbol, applied to the reel's live
		/// strip. If the entry before nIndex is part 1 or 2 of a big symbol, the next part's index
		/// is returned in place of SymbolIdx. Index 0 has no predecessor and passes through.
		/// </summary>
		public static int checkBigSymbolIdx (int nReelIndex, int SymbolIdx, int nIndex)
		{
			
			if (nIndex < 1) {
				return SymbolIdx;
			}

			SlotsGame game = SlotsGame.instance;
			SlotsReel reel = game.Reels [nReelIndex];
			int perSymbolId = reel.m_curSymbolIds [nIndex - 1];
			SymbolType preSymbolType = game.GetSymbol (perSymbolId).type;

			if ((preSymbolType == SymbolType.BigA3A_1) ||
			    (preSymbolType == SymbolType.BigA3A_2)) {

				int nextType = (int)preSymbolType + 1;
				int idx = game.GetSymbolIdxByType ((SymbolType)nextType);



				return idx;
			}


			if ((preSymbolType == SymbolType.BigA3B_1) ||
			    (preSymbolType == SymbolType.BigA3B_2)) {

				int nextType = (int)preSymbolType + 1;
				int idx = game.GetSymbolIdxByType ((SymbolType)nextType);

				return idx;
			}

			return SymbolIdx;
		}



		/// <summary>
		/// Outside a respin no reel is held. During one, reels 0 and 4 always stop. A middle reel
		/// stops only when every row 0..RowCount-1 is sticky.
		/// </summary>
		public static bool isStopReel (int nReelIndex)
		{
			SlotsGame game = SlotsGame.instance;
			bool bInReSpin = game.gameResult.InReSpin ();
			if (!bInReSpin) {
				return false;
			}

			if (nReelIndex == 0 || nReelIndex == 4) {
				return true;
			}


			bool bAllSticky = true;
			for (int i = 0; i < game.RowCount; ++i) {
				int stickyPos;
				bool isSticky = game.Reels [nReelIndex].isStickyPos (i, out stickyPos);
				if (!isSticky) {
					bAllSticky = false;
					break;
				}
			}

			if (bAllSticky)
				return true;

			return false;
		}
			

		/// <summary>
		/// Candidate symbols are the deck values in rows 0..3 of reel 1. For each candidate,
		/// matches are counted in reels 0, 2, 3 and 4 as four consecutive columns, with reel 1 left
		/// out of the counts.
		/// </summary>
		public static GameResult CheckTigerDragonPayWaysWin (ref List<int> iDeck, ref GameResult result, bool bSimulationFlag)
		{
			SlotsGame game = SlotsGame.instance;

			if (game.m_enumLevelType != enumLEVELTYPE.enumLevelType_TigerDragon) {
				return result;
			}


			int ExcepTypeIdxCount = 4;
			int nRowIdx = 1;
			for (int i = 0; i < ExcepTypeIdxCount; ++i) {
				int nType = iDeck [game.RowCount * nRowIdx + i];

				int nDoubleWilds = 0;
				int nTripleWilds = 0;

				// Reels.Count - 1 slots: reel 0 maps to slot 0 and reels 2..4 to slots 1..3
				// through realJ.
				int[] cnts = new int[game.Reels.Count - 1];
				Array.Clear (cnts, 0, cnts.Length);

				for (int j = 0; j < game.Reels.Count; ++j) {
					if (j == 1) {	// skip reel 1(always one reel)
						continue;
					}

					int nReelRow = game.Reels [j].m_nReelRow;
					for (int k = 0; k < nReelRow; ++k) {
						int nSymbolIndex = iDeck [game.RowCount * j + k];
						bool isSamekindSymbol = game.isSamekindSymbol (nType, nSymbolIndex);



						if (isSamekindSymbol) {
							int realJ = j - 1;
							if (j == 0) {
								realJ = 0;
							}
							cnts [realJ]++;


							bool isWild = game.GetSymbol (nSymbolIndex).IsWild ();
							if (isWild) {
								if ((game.GetSymbol (nSymbolIndex).type == SymbolType.Wild2X)) {
									nDoubleWilds++;
								}
								if ((game.GetSymbol (nSymbolIndex).type == SymbolType.Wild3X)) {
									nTripleWilds++;
								}
							}
						}
					}
				}

				// Ways is the product of counts up to the first empty column, and nHit = last
				// counted slot + 2. Example: cnts {2,1,3,0} gives ways 6, nHit 4. If slot 0 is
				// empty, nHit stays 1 and nothing pays.
				int ways = 1;
				int nHit = 1;
				for (int j = 0; j < cnts.Length; ++j) {
					if (cnts [j] == 0) {
						break;
					}

					ways *= cnts [j];

					nHit = j + 2; // start reel = 2
				}	

				Symbol symbol = game.GetSymbol (nType);
				float data = symbol.m_fRewards [nHit - 1];
				if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch) {
					if (result.InFreeSpin ()) {
						data = symbol.m_freeSpinRewards [nHit - 1];
					}
				}


				if ((nHit > 1) && data > 0) {

					// The payout is scaled by total bet / 100, then multiplied by 3 per triple
					// wild and 2 per double wild. Example: 2 doubles multiply by 4.
					float fBetPerOneLine = SceneSlotGame.instance.m_nTotalBet / 100.0f;
					
					float win = data * fBetPerOneLine * ways;

					if (nTripleWilds > 0) {	// triple wild multiply x3
						win *= Mathf.Pow (3, nTripleWilds);
					}

					if (nDoubleWilds > 0) {
						win *= Mathf.Pow (2, nDoubleWilds);
					}



					WinItemNoPayLine temp = new WinItemNoPayLine (nType, nHit, ways, win);

					// A candidate repeated in several reel 1 rows is scored once per row and
					// accumulated into one entry. The copy is written back after editing.
					bool bContainsKey = result.m_NoPayLineWinItems.ContainsKey (nType);
					if (bContainsKey) {
						WinItemNoPayLine org = result.m_NoPayLineWinItems [nType];

						org.nWays += ways;
						org.fWinGold += win;

						result.m_NoPayLineWinItems [nType] = org;
					} else {
						result.m_NoPayLineWinItems.Add (nType, temp);
					}

					result.SpinWin += win;

					// for simulation check...
					if (result.m_TestNoPayLineWinItems.Count != 0) {
						result.m_TestNoPayLineWinItems [nType].nHit += ways;
						result.m_TestNoPayLineWinItems [nType].fWinGold += win;
					}
		

				}

			}


			// SpinWin is added to the game and free-spin totals once, after all candidates. This
			// assumes the caller has reset SpinWin for this spin.
			result.GameWin += result.SpinWin;

			if (result.InFreeSpin ()) {
				result.FreeSpinTotalWins += result.SpinWin;
				result.FreeSpinAccumWins += result.SpinWin;
			}




			// new free spin 
			int nCount = game.GetResultSymbolCount (iDeck, SymbolType.Scatter);
			int newSpinCount = LevelCommonFunctions.getNewFreeSpinCount (nCount, result);

			// Persistent level data is updated only for live spins. The result fields below are
			// updated in both modes.
			if (!bSimulationFlag) {
				// level data
				OldLevelCommonFunc.addNewFreeSpinCount (newSpinCount);
				OldLevelCommonFunc.addTotalFreeSpinCount (newSpinCount);

				OldLevelCommonFunc.LevelDataHandlerEndSpin ();
			}


			result.NewFreeSpinCount = newSpinCount;
			result.FreeSpinAccumCount += result.NewFreeSpinCount;
			result.FreeSpinTotalCount += result.NewFreeSpinCount;

			return result;
		}



		/// <summary>
		/// Spin-end hook. A new respin trigger plays the outer-reel animation and returns early.
		/// Otherwise doors are collected and animated.
		/// </summary>
		public static void PreCheckWin ()
		{
			SlotsGame game = SlotsGame.instance;

			bool bInReSpin = game.gameResult.InReSpin ();

			bool bdetete = false;

			// check if respin game
			if (!bInReSpin) {
				bdetete = CheckRespinDeckAndStickyDoorSymbol (ref game.Deck);
			}

			if (bdetete) {
				SceneSlotGame.instance.m_uiTigerDragonLevel.PlayReel0Reel4AniAndCheckWin ();
				return;
			}


			CheckTigerDragonDoorSymbols (ref game.Deck);
			SceneSlotGame.instance.m_uiTigerDragonLevel.PlayDoorAniAndCheckWin ();


			// Set only when a respin began on an earlier call. This following call ends the
			// respin: it is marked complete and its counts are cleared.
			if (m_bRespinStartFlag) {
				m_bRespinStartFlag = false;
				game.gameResult.m_bRespinCompletedFlag = true;
				game.gameResult.ReSpinCount = 0;
				game.gameResult.ReSpinTotalCount = 0;
			}


		}
			

		/// <summary>
		/// Set when CheckRespinDeckAndStickyDoorSymbol starts a respin; read and cleared by
		/// PreCheckWin.
		/// </summary>
		public static bool m_bRespinStartFlag = false;

		/// <summary>
		/// Plays m_SimulationCount spins with a total bet of 1 on a fresh GameResult, using the
		/// simulation rate type's choice tables, then logs bust statistics.
		/// </summary>
		public static void Simulation ()
		{
			SlotsGame game = SlotsGame.instance;

			GameResult result = new GameResult ();

			result.ResetGame (true);

			int sceneBet = SceneSlotGame.instance.m_nTotalBet;
			SceneSlotGame.instance.m_nTotalBet = 1;

			enumReturnRateTYPE tempOriginal = game.m_enumReturnRateType;

			result.TestSymbols.Clear ();
			// Test tables are sized before the loop so later win checks can index them by symbol,
			// line or item id.
			for (int i = 0, length = game.Symbols.Count; i < length + 3; ++i) {
				result.TestSymbols.Add (new TestWinItem (i));
			}

			result.TestLines.Clear ();
			for (int i = 0; i < game.Lines.Count; ++i) {
				result.TestLines.Add (new TestWinItem (i));
			}

			result.m_TestJackPotBonusItems.Clear ();
			for (int i = 0, length = 21; i < length; ++i) {
				result.m_TestJackPotBonusItems.Add (new TestWinItem (i));
			}

			result.m_TestNoPayLineWinItems.Clear ();
			for (int i = 0; i < game.Symbols.Count; ++i) {
				result.m_TestNoPayLineWinItems.Add (i, new TestWinItemNoPayLine (i));
			}


			enumReturnRateTYPE tempSim = SlotsGame.instance.m_enumSimRateType;

			enumReturnRateTYPE tt2 = tempSim;

			if (tempSim == enumReturnRateTYPE.enumReturnType_Null) {
				tt2 = enumReturnRateTYPE.enumReturnType_Normal;
			}


			game.m_enumReturnRateType = tt2;

			ChoiceCommonFunc.CreateChoice ();


			result.m_TestNonLineWinItem.Hit = 0;
			result.m_TestNonLineWinItem.WinGold = 0;
			System.Array.Clear (result.m_TestWin0Nums, 0, result.m_TestWin0Nums.Length);


			int maxIndex = game.m_SimulationCount;

			Dictionary<int, int> brokearr = new Dictionary<int, int> ();

			float oriBankRoll = 100.0f;
			int brokeidx = 0;

			int nLarge1000SpinNum = 0;

			m_nSimulationDoorExtra = 0;
			int nZeroWinNums = 0;


			int nSpinNum = 0;
			// Keeps going past maxIndex while free spins remain, with a hard stop once nSpinNum
			// exceeds twice maxIndex.
			for (nSpinNum = 0; nSpinNum < maxIndex || result.InFreeSpin (); nSpinNum++) {
				if (nSpinNum > maxIndex * 2) {
					break;
				}


				result.Spin ();
				bool isFree = result.InFreeSpin ();
				List<int> deck = GetDeck (isFree);

				// A respin deck already has its doors replaced. Only non-respin decks go through
				// the door replacement.
				bool bSimResult = CheckSimulationRespinDeck (ref deck);
				if (!bSimResult) {
					CheckTigerDragonDoorSymbols (ref deck, true);
				}



				result = game.CheckSpinWinNoPayLine (deck, result, true);

				float backWin = result.SpinWin;
				backWin += (float)result.m_fJackPotBonusWin;
				backWin += result.m_fNonLineBonusWin;

				// The bankroll starts at 100, pays 1 per spin and gets back spin, jackpot and
				// non-line bonus wins. The stake is refunded whenever free spins are counted.
				oriBankRoll += backWin - 1.0f;
				nLarge1000SpinNum++;

				if (result.FreeSpinTotalCount > 0) {
					result.FreeSpinCount++;
					oriBankRoll += 1.0f;
				}




				// Below 1 is a bust: the number of spins it took is tallied in brokearr, then
				// bankroll and counter restart.
				if (oriBankRoll < 1.0f) {
					bool containsKey = brokearr.ContainsKey (nLarge1000SpinNum);
					if (containsKey) {
						brokearr [nLarge1000SpinNum] += 1;
					} else {
						brokearr.Add (nLarge1000SpinNum, 1);
					}
					oriBankRoll = 100.0f;
					nLarge1000SpinNum = 0;
				}


				// A run lasting over 1000 spins without a bust is counted in brokeidx and
				// restarted.
				if (nLarge1000SpinNum > 1000) {
					brokeidx++;
					oriBankRoll = 100.0f;
					nLarge1000SpinNum = 0;
				}





				// When a losing streak of n spins ends, entries 0..n-1 are incremented, so entry k
				// counts streaks longer than k. Example: 3 losses then a win add 1 to entries 0, 1
				// and 2. Streaks at or past the array length only touch the last entry.
				if (result.SpinWin < 0.000001f) {
					++nZeroWinNums;
				} else if (nZeroWinNums > 0) {
					// record zero win numbers
					int length = result.m_TestWin0Nums.Length;
					if (nZeroWinNums >= length) {
						result.m_TestWin0Nums [length - 1]++;
					} else {
						for (int i = 0; i <= nZeroWinNums - 1; ++i) {
							result.m_TestWin0Nums [i]++;
						}
					}

					nZeroWinNums = 0;
				}



				// Hit counts only simulated respins that won. It is the divisor for the average
				// extra doors below.
				if (bSimResult && result.SpinWin > 0) {
					result.m_TestNonLineWinItem.Hit++;
					result.m_TestNonLineWinItem.WinGold += result.SpinWin;
				}
			}

			int count0Sum = 0;
			int count1Sum = 0;
			int count2Sum = 0;
			int count3Sum = 0;
			int count4Sum = 0;
			int count5Sum = 0;
			int totalCount = 0;
			// The bands under 200 through under 600 are cumulative, so each includes the ones
			// below. The last band holds busts after 600 or more spins.
			foreach (int num in brokearr.Keys) {
				int v = brokearr [num];
				totalCount += v;
				if (num < 200) {
					count0Sum += v;
				}
				if (num < 300) {
					count1Sum += v;
				}
				if (num < 400) {
					count2Sum += v;
				}
				if (num < 500) {
					count3Sum += v;
				}
				if (num < 600) {
					count4Sum += v;
				}
				if (num >= 600) {
					count5Sum += v;
				}
			}

			Debug.Log ("------------nLarge1000SpinNum: " + brokeidx);
			Debug.Log ("------------nTotalBrokeCount: " + totalCount);
			float per = (float)count0Sum / (float)totalCount;
			Debug.Log ("------------n200BrokeCount: " + count0Sum + "   " + per);
			per = (float)count1Sum / (float)totalCount;
			Debug.Log ("------------n300BrokeCount: " + count1Sum + "   " + per);
			per = (float)count2Sum / (float)totalCount;
			Debug.Log ("------------n400BrokeCount: " + count2Sum + "   " + per);
			per = (float)count3Sum / (float)totalCount;
			Debug.Log ("------------n500BrokeCount: " + count3Sum + "   " + per);
			per = (float)count4Sum / (float)totalCount;
			Debug.Log ("------------n600BrokeCount: " + count4Sum + "   " + per);
			per = (float)count5Sum / (float)totalCount;
			Debug.Log ("------------ >600 spinNum " + count5Sum + "   " + per);

			brokearr.Clear ();

			float maxRespinNum = (float)result.m_TestNonLineWinItem.Hit;
			float ffr = ((float)m_nSimulationDoorExtra) / maxRespinNum;
			Debug.Log ("---totalExtraDoors--: " + m_nSimulationDoorExtra + "---respinNums--: " + maxRespinNum);
			Debug.Log ("---fAvgExtraDoors--: " + ffr);



			// The actual number of spins played and the final result are kept on the game, and the
			// scene's bet is put back.
			game.m_SimulationCount = nSpinNum;
			game.resultTest = result;
			SceneSlotGame.instance.m_nTotalBet = sceneBet;
			game.m_enumReturnRateType = tempOriginal;

			// The choice tables are rebuilt after the return-rate type is set.
			game.m_enumReturnRateType = enumReturnRateTYPE.enumReturnType_Normal;
			ChoiceCommonFunc.CreateChoice ();
		}




	}

}
