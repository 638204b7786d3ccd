/*
 * Drives one spinning reel column of a slot machine. Spin arms the reel and Update advances it in
 * fixed time steps. While spinning, each symbol height of downward travel shifts the symbol strip
 * down one slot and feeds a new id in at the top. GetRandom, SetSymbol and the check methods
 * choose that id, with level-specific rules. After Stop, once MinimumRotateDistance is used up,
 * the FinalValues results are fed in and the next reel is told to stop. The reel then overshoots,
 * bounces back, and Completed reports true. Reels share state through the SlotsGame they belong
 * to, through each other's MinimumRotateDistance and Stop, and through the static fire-sound flag.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace DalnoTo
{
	/// <summary>
	/// Symbols, m_curSymbolIds and SymbolPos are indexed from the bottom. Index 0 is the lowest
	/// slot, and index m_nReelRow + m_nAddSymbolNums - 1 is the top slot, where every new symbol
	/// enters.
	/// </summary>
	public class SlotsReel : MonoBehaviour
	{
		/// <summary>
		/// The number of extra slots kept beyond the m_nReelRow rows. It also fixes which
		/// stop-phase shifts write results, and the shift at which the next reel is told to stop.
		/// </summary>
		public int m_nAddSymbolNums = 3;
		public List<StickySymbol> m_listStickySymbol = new List<StickySymbol>();
		/// <summary>
		/// A shift counter for the stop phase. Spin resets it to -game.RowCount, and stop-phase
		/// shifting keeps going until it reaches m_nReelRow. After that the overshoot and bounce
		/// take over.
		/// </summary>
		public int StopOffset = -3;

		//--
		public List<GameObject> m_listOutSideSymbols = new List<GameObject>();
		/// <summary>
		/// The most symbols that may be kept below slot 0 after sliding out of Symbols. When
		/// SymbolShiftDown pushes the list past this size, it returns the oldest one to the pool.
		/// </summary>
		public int m_nOutSideCount = 1;

		//--
		[HideInInspector]
		public float m_fAccFullTime = 1f;
		[HideInInspector]
		public float m_fCoef = 0.01f;
		[HideInInspector]
		public List<int> m_listRandomSymbolID = new List<int>();

		/// <summary>
		/// 获取指定行是否是存在扩展item
		/// </summary>
		/// <param name="nRowIndex">轮盘item index </param>
		public bool isStickyPos (int nRowIndex, out int nStickyIndex)
		{
			// Linear search over the sticky list. It gives the first entry whose m_nReelPos
			// matches. On an empty list or no match it returns false and leaves nStickyIndex at
			// -1.
			nStickyIndex = -1;
			int nCount = this.m_listStickySymbol.Count; 
			if (nCount == 0) {
				return false;
			}

			for (int i = 0; i < nCount; i++) {
				if (this.m_listStickySymbol [i].m_nReelPos == nRowIndex) {
					nStickyIndex = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="slotsGame">Slots game.</param>
		/// <param name="x">the reel id</param>
		public void Init (SlotsGame slotsGame, int x)
		{
			// Sizes the slot arrays to m_nReelRow + m_nAddSymbolNums and FinalValues to
			// m_nReelRow. It fills every slot with a placeholder built from the first symbol's
			// prefab, which SetSymbol later returns to the pool and replaces.
			tr = transform;
			game = slotsGame;
			ID = x;
			Symbols = new GameObject[m_nReelRow + m_nAddSymbolNums];
			SymbolPos = new Vector3[m_nReelRow + m_nAddSymbolNums];
			FinalValues = new int[m_nReelRow];

			for (int i = 0; i < m_nReelRow + m_nAddSymbolNums; i++) {
				// The objects come from the pool and are parented to this reel. SetSymbol and
				// SymbolShiftDown therefore unspawn them rather than destroy them.
				GameObject SymbolGo = SymbolObjectPool.Spawn (game.Symbols [0].prfab);
				SymbolGo.transform.SetParent (tr);
				SymbolGo.transform.localPosition = Vector3.zero;
				SymbolGo.transform.localScale = Vector3.one;
				Symbols [i] = SymbolGo;
			}
		}

		/// <summary>
		/// 销毁函数
		/// </summary>
		private void Destory ()
		{
			// Returns every symbol held below the reel to the pool and empties the list, so that
			// no pooled object is left referenced here.
			int nCount = this.m_listOutSideSymbols.Count;
			for (int i = 0; i < nCount; i++) {
				SymbolObjectPool.Unspawn (this.m_listOutSideSymbols [i]);
			}
			this.m_listOutSideSymbols.Clear ();
		}

		void Awake ()
		{
			tr = transform;
		}

		void Start ()
		{
			// game must already be assigned, which Init does, because it is read here. The ids
			// collected are the ones that SetSymbol, SymbolShiftDown and resetReelSymbolsPos pass
			// to getSymbolOrderZ with the spin-sorting flag set.
			enumLEVELTYPE enumLevelType = SlotsGame.instance.m_enumLevelType;
			bool bLuckyVegasMarkFlag = (enumLevelType == enumLEVELTYPE.enumLevelType_RedHat || 
				enumLevelType == enumLEVELTYPE.enumLevelType_GodOfWealth);
			if (bLuckyVegasMarkFlag) {
				//wild
				int nWildIdx = this.game.GetSymbolIdxByType (SymbolType.Wild);
				this.m_listOrderZSymbolIDs.Add(nWildIdx);
			}
			if (enumLevelType == enumLEVELTYPE.enumLevelType_WildAfrica) {
				int coconutIdx = this.game.GetSymbolIdByTypeAndKindTag (SymbolType.Normal, "gongniu");
				int genniuIdx = this.game.GetSymbolIdByTypeAndKindTag (SymbolType.Normal, "xiniu");
				int nWildIdx = this.game.GetSymbolIdxByType (SymbolType.Wild);
				this.m_listOrderZSymbolIDs.Add (coconutIdx);
				this.m_listOrderZSymbolIDs.Add (genniuIdx);
				this.m_listOrderZSymbolIDs.Add (nWildIdx);
			}
		}

		/// <summary>
		/// 检查下一个轮盘停止
		/// </summary>
		private void checkStopNextReel (int nStopOffset)
		{
			// Chains the reels so that they stop left to right. It is called after every
			// stop-phase shift and forwards Stop to reel ID + 1 only at one point. It does nothing
			// on the last reel.
			int nNextReelIndex = ID + 1;
			int nReelAllCount = this.game.Reels.Count;
			if (nNextReelIndex > nReelAllCount - 1) {
				//this is the last reel, there is no next reel .
				return;
			}
			bool bStopFlag = game.Reels [nNextReelIndex].InStop;
			if (bStopFlag) {
				//如果下一个reel是停止的，就不需要执行检查逻辑
				return;
			}

			// StopOffset reaches m_nAddSymbolNums after m_nAddSymbolNums + game.RowCount
			// stop-phase shifts. With RowCount 3 and three extra slots, that is the sixth shift.
			// If it is repeated, the InStop check above returns first.
			if (nStopOffset == this.m_nAddSymbolNums) {
				//如果滚轮偏移到结果位置了，就继续执行下一个reel 的stop 方法 , 由于额外多一个格子显示
				game.Reels [nNextReelIndex].Stop ();
			}
		}

		void FixedUpdate ()
		{
		}

		#region 计算减速
		private void decelerate (float dt)
		{
			// The first call copies the current Speed into both the start and end values, and
			// resets the age and the one-second duration. Later calls advance the age by dt and
			// set Speed from Util.easeOutQuad at age / duration.
			if (!this.m_bStartDecelerateFlag) {
				this.m_bStartDecelerateFlag = true;
				this.m_fSpeedStart = this.Speed;
				this.m_fSpeedEnd = this.Speed * 1f;
				this.m_fAccAge = 0f;
				this.m_fAccFullTime = 1f;
			}
			if (m_bStartDecelerateFlag) {
				m_fAccAge += dt;
				float fTime = m_fAccAge / m_fAccFullTime;
				this.Speed = Util.easeOutQuad (this.m_fSpeedStart, this.m_fSpeedEnd, fTime);
			}
		}
		#endregion

		#region
		/// <summary>
		/// Main loop of reel	
		/// </summary>
		/// <param name="ftime">the delta time.</param>
		private void updateReelSymbols (float ftime)
		{
			
			// Splits the frame time into STEPTIME slices plus a remainder. Each call to
			// stepReelSymbols then moves the reel at most one STEPTIME worth. The position is
			// written back to the transform once at the end.
			Vector3 vPos = tr.localPosition;
			while (ftime > STEPTIME) {
				ftime -= STEPTIME;
				stepReelSymbols (STEPTIME, ref vPos);
			}
			if (ftime > 0) {
				stepReelSymbols (ftime, ref vPos);
			}
			tr.localPosition = vPos;
		}
	
		/// <summary>
		/// the main loop,
		/// </summary>
		/// <param name="fStepTime">the delta time.</param>
		/// <param name="vPos">V position.</param>
		private void stepReelSymbols (float fStepTime, ref Vector3 vPos)
		{
			// A reel that is neither spinning nor stopping does not move, even if Update calls it.
			if (!this.InStop && !this.InSpin) {
				//如果没有开始旋转或者停止
				return;
			}
			float dt = fStepTime;
			// Stop alone does not end the random roll. The reel keeps rolling at SpeedMax until
			// MinimumRotateDistance has been used up, and only then do results start to come in.
			if (this.InStop && this.MinimumRotateDistance <= 0) {
				//if in stop status and the distance is 0
				float fThisDis = Speed * dt;							 
				// While StopOffset is below m_nReelRow, the reel moves at Speed and shifts a
				// symbol for every symbol height of travel. Once it reaches m_nReelRow, no more
				// symbols enter and the overshoot stage begins.
				if (this.StopOffset < this.m_nReelRow) {
					vPos.y -= fThisDis;
					m_fMoveDistance -= fThisDis;
					// Only one shift can happen per step. Spin caps SpeedMax at symbol height /
					// STEPTIME, so a full step moves at most one symbol height at that speed.
					if (m_fMoveDistance < -game.m_fSymbolHeight) {
						m_fMoveDistance += game.m_fSymbolHeight;
						//if ever stop offset , that should be move symbols 
						bool bNeedResultFlag = true;
						// Results are written only while StopOffset is in [-m_nAddSymbolNums,
						// m_nReelRow - m_nAddSymbolNums), which maps FinalValues[StopOffset +
						// m_nAddSymbolNums] onto indices 0 to m_nReelRow - 1. Example with 3 rows,
						// RowCount 3 and 3 extra slots: offsets -3, -2 and -1 write results 0, 1
						// and 2, and offsets 0, 1 and 2 feed random symbols. After the sixth
						// shift, results 0 to 2 sit in slots 0 to 2.
						if (StopOffset >= -this.m_nAddSymbolNums) {
							if (StopOffset < this.m_nReelRow - this.m_nAddSymbolNums) {
								//did the reel can start deceleration
								if (!m_bHasStartDectFlag) {
									// This gate is consulted only until m_bHasStartDectFlag is
									// set. If it refuses, a random stop symbol goes in, and
									// StopOffset is put back below so the same result slot is
									// retried on the next shift.
									bNeedResultFlag = LevelCommonFunctions.isReelCanStartDeck (ID);
								}
								if (bNeedResultFlag) {
									// The deck key is game.RowCount * ID plus the result index.
									// For example, reel 2 with RowCount 3 writing result 1 passes
									// key 7.
									SymbolShiftDown (FinalValues [StopOffset + this.m_nAddSymbolNums], true, game.RowCount * ID + StopOffset + this.m_nAddSymbolNums);
								} else {
									SymbolShiftDown (this.GetRandom (true));
								}
							} else {
								SymbolShiftDown (this.GetRandom (false));
							}	
						} else {
							SymbolShiftDown (this.GetRandom (false));
						}
						

						// The net change is +1 when a result or a filler went in, and 0 when
						// deceleration was refused. The offset only advances once its symbol has
						// really been placed.
						StopOffset++;
						if (!bNeedResultFlag) {
							StopOffset--;
						}
						//检查显示后面
						checkStopNextReel (StopOffset);
					}
				} else if (!this.InDamping) {
					//start Bound
					//如果显示结果完了，测开始velocity 趋势0
					OverMoveStage (ref vPos, dt);
				} else {
					// InDamping is set by OverMoveStage. From then on the reel only eases back to
					// the bounce target.
					DampingBounceReel (ref vPos, dt);
				}
			} else {
				#region 随机滚
				//小于0就是随机滚动
				ReelRamdomRunStage (ref vPos, dt);
				#endregion
			}

		}

		private void ReelRamdomRunStage (ref Vector3 vPos, float dt)
		{
			// The random roll always uses the game's SpeedMax, not this reel's Speed. While
			// stopping, the same distance is taken off MinimumRotateDistance, so a value of 2925
			// lasts about 2925 / SpeedMax seconds.
			float fThisDis = SlotsGame.instance.SpeedMax * dt;							 
			vPos.y -= fThisDis;
			m_fMoveDistance -= fThisDis;
			if (this.InStop) {
				MinimumRotateDistance -= fThisDis;
			}

			bool bIsStackedLevel = LevelCommonFunctions.isStackedLevel ();
			// Every full symbol height of travel shifts in one random symbol, and the leftover
			// distance is carried over.
			if (m_fMoveDistance < -game.m_fSymbolHeight) {
				m_fMoveDistance += game.m_fSymbolHeight;
				SymbolShiftDown (GetRandom (false));
				if (bIsStackedLevel) {
					m_nStackedChoiceSeg++;
					// On stacked levels the stacked choice is refreshed periodically. For a reel
					// with fewer than 5 rows this happens on the 9th shift; for a reel with 5 or
					// more rows, on the 21st. The counter then restarts.
					bool bValue1 = (m_nStackedChoiceSeg > 8 && m_nReelRow < 5);
					bool bValue2 = (m_nStackedChoiceSeg > 20 && m_nReelRow >= 5);
					if (bValue1 || bValue2) {
						m_nStackedChoiceSeg = 0;
						ChoiceCommonFunc.RefreshReelSymbolID ();
					}
				}
			}
		}

	

		private void DampingBounceReel (ref Vector3 vPos, float dt)
		{
			// Eases toward the bounce target with a lerp factor of BoundSpeed * dt, capped at 1.
			// With the BoundSpeed of 10 set in Spin and a 0.03 s step, each step closes 30% of the
			// gap, until the gap is 1 unit or less.
			if (Mathf.Abs(vPos.y - this.m_fBoundTargetPosy) > 1) {
				//fSmooth = N * deltaTime
				float fSpeedUpCount = BoundSpeed * dt; //math.
				if (fSpeedUpCount > 1) {
					fSpeedUpCount = 1;
				}
				vPos.y = Mathf.Lerp (vPos.y, this.m_fBoundTargetPosy, fSpeedUpCount);
			} else {
				// Finishing snaps every symbol back to its layout slot and the reel to
				// m_fCentBoardY. Clearing both flags is what makes Completed return true.
				resetReelSymbolsPos ();
				vPos.y = game.m_fCentBoardY;
				InStop = false;
				InSpin = false;
			}
		}
		//over-move 是cocos老版本的命名
		private void OverMoveStage (ref Vector3 vPos, float dt)
		{
			// 1 先收缩再归位
			float fThisDis = Speed * dt;
			// The reel keeps sliding past its final position until it has moved DampingHeight
			// beyond the last shift. It then stops dead and remembers where to bounce back to.
			vPos.y -= fThisDis;
			m_fMoveDistance -= fThisDis;
			if (m_fMoveDistance < -game.DampingHeight) {
				Speed = 0;
				InDamping = true;
				// m_fMoveDistance is negative here, so the target lies above the current y by the
				// overshoot. Example: y = -500 with m_fMoveDistance = -22 gives a target of -478.
				m_fBoundTargetPosy = vPos.y - m_fMoveDistance;

				#region 停轮 音效播放逻辑

				// Normally each reel plays its own stop sound. After the player pressed stop, only
				// the last reel's sound plays, so the reels don't all sound at once.
				if (!SpinButton.instance.m_bUserStopSpin) {
					OldLevelAudioManager.PlayReelStopSound (ID);
				} else if (ID == game.Reels.Count - 1) {
					//玩家点击了stop 按钮, 只播放最后一个reel 的声音
					OldLevelAudioManager.PlayReelStopSound (ID);
				}
				#endregion
				#region scatter 停止音效
				// The scatter stop sound is decided separately for each reel.
				bool bNeedPlayScatterStopSoundFlag = LevelCommonFunctions.isNeedPlayScatterSound (this.ID);
				if (bNeedPlayScatterStopSoundFlag) {
					OldLevelAudioManager.PlayScatterStopSound (this.ID);
				}
				#endregion
				#region 结束scatter 特效和声音的特效
				// This reel's anticipation effect, which the previous reel created in
				// PlayScatterEffect, is released as this reel lands.
				if (m_ScatterEffectObj != null) {
					m_ScatterEffectObj.reuseCacheEffect ();
				}

				// When the next reel needs the scatter effect, PlayScatterEffect lengthens its
				// spin and keeps the shared fire sound running. Otherwise a running fire sound is
				// stopped here.
				bool bNeedPlayScatterEffectInReelFlag = LevelCommonFunctions.isNeedPlayScatterEffectInReel (this.ID);
				if (bNeedPlayScatterEffectInReelFlag) {
					PlayScatterEffect ();
				} else if (m_bPlayingSlotFireSound) {
					//如果当前reel不需要播放scatter effect,但是已经在播放声音了，
					m_bPlayingSlotFireSound = false;
					OldLevelAudioManager.StopSlotsOnFire ();
				}

				// The last reel always ends the fire sound, because no later reel could stop it.
				if (this.ID == this.game.Reels.Count - 1 && m_bPlayingSlotFireSound) {
					m_bPlayingSlotFireSound = false;
					OldLevelAudioManager.StopSlotsOnFire ();
				}
				#endregion

				// The reel has now landed, so the Zeus draw order is applied to its final symbols.
				sortingZeusReel ();
				//if this level is witch , that should stop the spark effect
				if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch) {
					SceneSlotGame.instance.m_uiWitchLevel.CheckPlayMagicBallEffect (this.ID);
				}
			}
		}

		private void PlayScatterEffect ()
		{
			// The last reel has no following reel to decorate or lengthen.
			if (ID >= game.Reels.Count - 1) {
				return;
			}
			Vector2 vPos = game.getReelBGPosByReelID (ID + 1);
			enumEffectType enumScatterEffectType = enumEffectType.EnumEffectType_ScatterEffect;
			if (game.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragon && this.ID == 3) {
				enumScatterEffectType = enumEffectType.EnumEffectType_ScatterEffectReel5;
			}
			game.Reels [ID + 1].m_ScatterEffectObj = EffectObj.CreateAndShow (vPos, enumScatterEffectType);
			// Sets the next reel's remaining roll distance to RotateDistance times this factor.
			// With the 1500 set by Spin, that is 2925 normally and 2490 in free spin, which delays
			// that reel's results even if it was already told to stop.
			float fRelMinlRotateDistanceCoefValue = 1.95f;
			if (game.gameResult.InFreeSpin ()) {
				fRelMinlRotateDistanceCoefValue = 1.66f;
			}
			game.Reels [ID + 1].MinimumRotateDistance = game.RotateDistance * fRelMinlRotateDistanceCoefValue;
			//play slot fire sound
			if (!m_bPlayingSlotFireSound) {
				m_bPlayingSlotFireSound = true;
				OldLevelAudioManager.PlaySlotsOnFire ();
			}
		}

		void Update ()
		{

			if (!this.InSpin) {
				return;
			}		
			// A forced stop clears both flags without bouncing or resetting positions, so
			// Completed becomes true at once.
			bool bNeedForceStopReelFlag = LevelCommonFunctions.isStopReel (this.ID);
			if (bNeedForceStopReelFlag) {
				InStop = false;
				InSpin = false;
				return;
			}

			float dt = Time.deltaTime;
			// Long frames are capped at five steps, 0.15 s, so a hitch cannot move the reel
			// through many symbols in one frame.
			if (dt > STEPTIME * 5) {
				dt = STEPTIME * 5;
			}
			updateReelSymbols (dt);
		}
		#endregion

		#region
		/// <summary>
		/// 当前RESULT 出现时候，所有的轮子需要回到原来位置
		/// </summary>
		private void resetReelSymbolsPos ()
		{
			// Puts every slot object back on its SymbolPos. Only z is recomputed, so that ids in
			// m_listOrderZSymbolIDs get the spin-sorting order.
			for (int i = 0; i < m_nReelRow + this.m_nAddSymbolNums; i ++) {
				Vector3 vPosSource = SymbolPos [i];
				bool bIsSpinSortingFlag = false;
				bool bValue1 = m_listOrderZSymbolIDs.Contains (m_curSymbolIds [i]);
				if (bValue1) {
					bIsSpinSortingFlag = true;
				}
				float fOrderZ = LevelCommonFunctions.getSymbolOrderZ (this.ID, i, bIsSpinSortingFlag);
				Vector3 vPos = new Vector3 (vPosSource.x, vPosSource.y, fOrderZ);
				Symbols [i].transform.localPosition = vPos;
			}
			int nOutSideCount = m_listOutSideSymbols.Count;
			// Symbols that slid out below are stacked under slot 0 in list order. The oldest goes
			// lowest. With two kept, entry 0 sits two symbol heights below SymbolPos[0] and entry
			// 1 sits one height below.
			for (int i = 0; i < nOutSideCount; i ++) {
				Vector3 vPosSource = SymbolPos [0];
				vPosSource.y -= game.m_fSymbolHeight * (nOutSideCount - i);
				float fOrderZ = LevelCommonFunctions.getSymbolOrderZ (this.ID, nOutSideCount - i, false);
				Vector3 vPos = new Vector3 (vPosSource.x, vPosSource.y, fOrderZ);
				m_listOutSideSymbols [i].transform.localPosition = vPos;
			}			
		}
	
		private void sortingZeusReel ()
		{
            
			// Runs only on the Zeus level, and only over the m_nReelRow rows of this reel.
			bool bZeusFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Zeus;
			if (!bZeusFlag) {
				return;
			}
			bool bHasBigA4AFlag = false;
			int nReelRowCount = SlotsGame.instance.Reels [this.ID].m_nReelRow;
			for (int i = 0; i < nReelRowCount; i ++) {
				int symbolIdx = SlotsGame.instance.Reels [this.ID].m_curSymbolIds [i];
				SymbolType st = SlotsGame.instance.GetSymbol (symbolIdx).type;
				// Any symbol whose type value is above 1000 is moved to the end of its parent's
				// children, and the reel is marked. Only the first such row is handled.
				if ((int)st > 1000) {
					GameObject symbolGo = SlotsGame.instance.Reels [this.ID].Symbols [i];
					symbolGo.transform.SetAsLastSibling ();
					this.m_bZeusSortingFlag = true;
					bHasBigA4AFlag = true;
					break;
				}
			}
			if (!bHasBigA4AFlag) {
				return;
			}
			// Every marked reel is moved to last sibling in reel order, so the highest-numbered
			// marked reel ends up last among them.
			for (int i = 0; i < this.game.Reels.Count; i ++) {
				if (this.game.Reels [i].m_bZeusSortingFlag) {
					this.game.Reels [i].transform.SetAsLastSibling ();
				}
			}
		}
		/// <summary>
		/// 增加scatter .
		/// </summary>
		private void checkLongerReelDistance ()
		{
			// Counts scatters and bonuses on the rows of reels 0 through ID, and asks
			// isNeedSpinLonger whether reel ID + 1 should roll longer.
			bool bZeusFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Zeus;
			int nScatterCount = 0;
			int nBonusCount = 0;
			bool bSlotIndicateFirst = false;
			int nZeusType4A1Count = 0;
			int nReelCount = this.game.Reels.Count;
			// The loop runs only when this reel is not the last one.
			for (int i = 0; i <= this.ID && this.ID < nReelCount - 1; i ++) {
				for (int j = 0; j < this.game.Reels [i].m_nReelRow; j ++) {
					int symbolIdx = this.game.Reels [i].m_curSymbolIds [j];
					SymbolType st = this.game.GetSymbol (symbolIdx).type;
					if (st == SymbolType.Scatter) {
						nScatterCount++;
					}
					if (st == SymbolType.Bonus) {
						nBonusCount++;
					}
				}

				// On Zeus, a BigA4A_1 in row 0 of a reel counts as a scatter. The scan stops at
				// the first reel, this one included, whose row 0 holds anything else.
				if (bZeusFlag) {
					int symbolIdx = this.game.Reels [i].m_curSymbolIds [0];
					SymbolType st = this.game.GetSymbol (symbolIdx).type;
					if (st == SymbolType.BigA4A_1) {
						nScatterCount++;
					} else {
						break;
					}
				}
			}

			// The third argument is the number of reels after this one.
			bool bFlag = LevelCommonFunctions.isNeedSpinLonger (nScatterCount, nBonusCount, nReelCount - this.ID - 1);
			if (bFlag) {
				// nZeusType4A1Count is still zero here, so the factor is 1.8; with RotateDistance
				// 1500 that is 2700. The next reel is also flagged through bSlotIndicateFirst.
				this.game.Reels [this.ID + 1].MinimumRotateDistance = this.game.RotateDistance * (1.8f + 0.2f * nZeusType4A1Count);
				nZeusType4A1Count ++;
				if (!bSlotIndicateFirst) {
					this.game.Reels [this.ID + 1].bSlotIndicateFirst = true;
					bSlotIndicateFirst = true;
				}
			}
		}
		/// <summary>
		/// 获取随机symbol id
		/// </summary>
		/// <returns>The random.</returns>
		/// <param name="bStopFlag">Stop flag.</param>
		public int GetRandom (bool bStopFlag = false)
		{
			// For a result-phase filler on the two 3X3 levels, the null symbol is returned, and
			// none of the rules below are applied.
			if (bStopFlag) {
				bool bNullFlag = (this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras ||
				                      this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Irish);
				if (bNullFlag) {
					int nIdx = this.game.GetSymbolIdxByType (SymbolType.NullSymbol);
					return nIdx;
				}
			}

			int value = -1;
			//free game
			bool bLuckyVegasFreeSpinFlag = false;
			if ((this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_LuckyVegas) ||
				this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Scandi) {
				bLuckyVegasFreeSpinFlag = true;
			}

			// The checks below run in order, and each may overwrite value. The Ocean block can
			// return early; otherwise the Witch override at the end wins.
			bool bFreeSpinFlag = this.game.gameResult.InFreeSpin ();

			bLuckyVegasFreeSpinFlag = bLuckyVegasFreeSpinFlag && bFreeSpinFlag;

			bool bArabFreeSpinFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab;

			bool bArabNoScatterFlag = bArabFreeSpinFlag && bFreeSpinFlag;
			//如果是自由顿，wild出现在最右边概率 . 阿拉伯free spin也是出现在右边，但是是指中间滚轴
			if ((bLuckyVegasFreeSpinFlag && ID == game.Reels.Count - 1) ||
			    (bArabNoScatterFlag && ID == 2)) {
				// In free spin, the last reel on LuckyVegas or Scandi and reel 2 on Arab always
				// get the wild instead of a drawn symbol.
				int idx = this.game.GetSymbolIdxByType (SymbolType.Wild);
				value = idx;
			} else {
				bool bStackedLevli = LevelCommonFunctions.isStackedLevel ();
				if (bStackedLevli) {
					// Otherwise the id comes from this reel's stacked choice or its weighted
					// choice. For the weighted choice, Random.Range with int bounds excludes the
					// top, so n lies in [0, ValueTotal).
					value = this.game.m_stackedChoice [ID].Choice ();
				} else {
					//看是随机的
					int n = UnityEngine.Random.Range (0, this.game.choice [ID].ValueTotal);
					value = this.game.choice [ID].Choice (n);
				}
			}

			// Arab free spin replaces a drawn scatter with the id from
			// getReplaceIDFreeSpinNoScatter.
			if (bArabNoScatterFlag) {
				SymbolType enumSt = this.game.GetSymbol (value).type;

				if (enumSt == SymbolType.Scatter) {
					value = ArabFunc.getReplaceIDFreeSpinNoScatter();
				}
			}
			bool bPixieLevelFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie;
			// On Pixie in free spin, when this reel has sticky symbols, any symbol whose type
			// value is above 1000 becomes a random id from 0 to 4.
			if (bPixieLevelFlag && bFreeSpinFlag) {
				int nStickyCount = m_listStickySymbol.Count;
				if (nStickyCount > 0) {
					//这个free spin 不允许再出现wild 了
					int nResultSymbolIdx = value;
					SymbolType st = this.game.GetSymbol (nResultSymbolIdx).type;
					if ((int)st > 1000) {
						value = UnityEngine.Random.Range (0, 5);
					}
				}
			}

			bool bAlice = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Alice;
			if (bAlice) {
				// Alice draws a random id from 0 to 6 in two cases: in free-spin type 1 when the
				// reel has stickies, and in any free spin on reel 2.
				if (AliceFunc.m_AliceData.nFreeSpinType == 1) {
					int nStickyCount = m_listStickySymbol.Count;
					if (nStickyCount > 0) {
						value = UnityEngine.Random.Range (0, 1 + 6);
					}
				}
				if (this.game.gameResult.InFreeSpin () && this.ID == 2) {
					//中间头像随机
					value = UnityEngine.Random.Range (0, 1 + 6);
				}
			}

			bool bLevelOceanFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Ocean;
			if (bLevelOceanFlag) {

				SymbolType st = this.game.GetSymbol (value).type;
				// In Ocean free spin a wild is upgraded by a roll from 0 to 99. Rolls 0 to 4 give
				// Wild3X (5%), rolls 5 to 14 give Wild2X (10%), and the rest keep the plain wild.
				if (st == SymbolType.Wild && bFreeSpinFlag) {
					//在coin power free spin 中，可以出现dwil wild wild
					int nRan = UnityEngine.Random.Range (0, 100);
					if (nRan < 5) {
						value = game.GetSymbolIdxByType (SymbolType.Wild3X);
					} else if (nRan < 15) {
						value = game.GetSymbolIdxByType (SymbolType.Wild2X);
					} else {
						//normal wild , do nothing
					} 
					return value;
				} else if (st == SymbolType.Scatter) {
					//同一列面不可能出现多个scatter
				} else {
					// Ocean returns here for anything that is neither a wild nor a scatter, so
					// only scatters reach the redraw below.
					return value;
				}
			}

			bool bTroyLevelFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Troy;
			if (bFreeSpinFlag) {
				if (bTroyLevelFlag || bLevelOceanFlag) {
					SymbolType st = this.game.GetSymbol (value).type;
					//随机生成函数，不允许生成 scatter 在free spin中
					if (st == SymbolType.Scatter) {
						// In Troy or Ocean free spin a scatter is redrawn from the weighted choice
						// until the id differs from the one first drawn.
						int nCacheValue = value;
						while (nCacheValue == value) {
							int n = UnityEngine.Random.Range (0, this.game.choice [ID].ValueTotal);
							nCacheValue = this.game.choice [ID].Choice (n);
						}
						value = nCacheValue;
					}
				}
			}

			bool bWitchFlag = false;
			bool bWitch = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch;
			if (bWitch && game.gameResult.InFreeSpin ()) {
				bWitchFlag = true;
			}
			// Witch free spin forces Big3_other onto reels 2 and 3, after all other rules.
			if (bWitchFlag) {
				//设置基础的symbol id 
				int nBase3Big_otherIdx = game.GetSymbolIdxByType (SymbolType.Big3_other);
				if (this.ID == 2 || this.ID == 3) {
					value = nBase3Big_otherIdx ;
				}
			}
			return value;
		}
		/// <summary>
		/// check 有witch 的3X3 symbol 是否应该出现在第一个第二个轮子
		/// </summary>
		/// <returns>The W3X3 big symbol.</returns>
		public int checkWitch3X3BigSymbol (int SymbolIdx, int nIndex, bool bResultDeck)
		{
			// Acts only on Witch, in free spin, on reel 1, for the top slot and outside the result
			// deck. In every other case the id passes through unchanged.
			bool bWitch = (this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch);
			if (!bWitch) {
				return SymbolIdx;
			}
			bool bInFreeSpin = game.gameResult.InFreeSpin ();
			if (!bInFreeSpin) {
				return SymbolIdx;
			}
			if (ID != 1) {
				return SymbolIdx;
			}
			// The top slot is the only place new symbols enter during a roll, so the rule shapes
			// the whole strip as it moves down.
			int nLastIdx = m_nReelRow + m_nAddSymbolNums - 1;
			if (nIndex != nLastIdx) {
				return SymbolIdx;
			}
			if (bResultDeck) {
				return SymbolIdx;
			}
			int nBase3BigIdx = game.GetSymbolIdxByType (SymbolType.Big3_other);
			//检查m_nReelRow 的元素是不是（ + 2 或者 other ）,并且当前不是 other
			int nFirstIdx = m_curSymbolIds [nIndex - 1];
			int nSecIdx = m_curSymbolIds [nIndex - 2];
			int nThrIdx = m_curSymbolIds [nIndex - 3];
			//先判断底下两个是窗户，在判断一下，当前的symbolidx == 窗户，如果有一个不是窗户，就跳过执行
			if (nFirstIdx == nBase3BigIdx && nSecIdx == nBase3BigIdx && nThrIdx != nBase3BigIdx) {
				string strKind = this.game.GetSymbol (SymbolIdx).m_strKindTag;
				int nKindBig3_1_1Idx = this.game.GetSymbolIdByTypeAndKindTag (SymbolType.Big3_1_1, strKind);
				return nKindBig3_1_1Idx;
			}
			return nBase3BigIdx;
		}
		/// <summary>
		/// 检查big symbol 是否符合条件
		/// </summary>
		/// <returns>big Symbol idx</returns>
		/// <param name="SymbolIdx">Symbol index.</param>
		public int checkBigSymbolIdx (int SymbolIdx, int nIndex)
		{
			#region TigerDragon
			// Five of the levels hand the decision to their own function and return its answer.
			// The Mardigras function is also given the id in the slot below.
			bool bTigerDragonFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragon;
			if (bTigerDragonFlag) {
				int nValue = TigerDragonFunc.checkBigSymbolIdx(this.ID, SymbolIdx, nIndex);
				return nValue;
			}
			bool bTigerDragonTestVideoFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragonTestVideo;
			if (bTigerDragonTestVideoFlag) {
				int nValue = TigerDragonTestVideoFunc.checkBigSymbolIdx (this.ID, SymbolIdx, nIndex);
				return nValue;
			}
			#endregion
			#region Alice
			bool bAliceFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Alice;
			if (bAliceFlag) {
				int nValue = AliceFunc.checkBigSymbolIdx (this.ID, SymbolIdx, nIndex);
				return nValue;
			}
			#endregion
			#region RedHat
			bool bRedHatFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat;
			if (bRedHatFlag) {
				// A RedHat board with 3 rows keeps the id unchanged.
				if (game.RowCount == 3) {
					return SymbolIdx;
				}
				int nValue = RedHatFunc.checkBigSymbolIdx (this.ID, SymbolIdx, nIndex);
				return nValue;
			}
			#endregion
			#region Mardigras
			bool bMardigrasFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras;
			if (bMardigrasFlag) {
				if (nIndex < 1) {
					return SymbolIdx;
				}
				int nPreSymbolIdx = this.m_curSymbolIds [nIndex - 1];
				int nValue = MardigrasFunc.checkBigSymbolIdx (ID, SymbolIdx, nPreSymbolIdx);
				return nValue;
			}
			#endregion   
			// From here on, slot 0 keeps its id because there is no slot below to continue from.
			if (nIndex < 1) {
				return SymbolIdx;
			}
			bool bZeusFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Zeus;
			bool bPixieFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie;
			if (!bZeusFlag && !bPixieFlag) {
				return SymbolIdx;
			}
			// The naming is inverted: the top id is actually the one in the slot below, index
			// nIndex - 1, which the new symbol continues from.
			int nTopSymbolIdx = this.m_curSymbolIds [nIndex - 1];
			SymbolType enumTopType = this.game.GetSymbol (nTopSymbolIdx).type;
			SymbolType enumCurType = this.game.GetSymbol (SymbolIdx).type; 
			#region Zeus
			#region 4A symbol 规则
			if (bZeusFlag) {
				// A multi-slot Zeus symbol continues piece by piece. The next piece's type is the
				// slot-below type plus one, so pieces 1, 2 and 3 must have consecutive enum
				// values.
				bool bBigA4A = (enumTopType == SymbolType.BigA4A_1 || enumTopType == SymbolType.BigA4A_2
				|| enumTopType == SymbolType.BigA4A_3);
				if (bBigA4A) {
					//nIndex = 0 被处理过
					int nType = (int)enumTopType + 1;
					int nNextIdx = this.game.GetSymbolIdxByType ((SymbolType)nType);
					return nNextIdx;
				}
				//这个规则，是为arrange buffer 用的
				bool bCurIsBigA4A = ((int)enumCurType > 11001 && (int)enumCurType <= 11004);
				if (!bBigA4A && bCurIsBigA4A) {
					int n = UnityEngine.Random.Range (0, 8);
					return n;
				}
			}
			#endregion
			#endregion
			#region Pixie
			if (bPixieFlag) {
				//如果是free spin 并且这一列是倒数第二孤个symbol
				if (this.game.gameResult.InFreeSpin ()) {
					// In free spin, the slot at index m_nReelRow gets a random id from 0 to 4 when
					// the slot below it is a sticky position.
					if (nIndex == m_nReelRow) {
						int nStickyIdx = 0;
						bool bIsStickyPos = isStickyPos (nIndex - 1, out nStickyIdx);
						if (bIsStickyPos) {
							int n = UnityEngine.Random.Range (0, 5);
							return n;
						}
					}
				}
				//检查symbol 是不是collect item ,从底向上排序 - 2/3 4/5/6

				bool bJackFlag = (enumTopType == SymbolType.Big4A_1 || enumTopType == SymbolType.Big4A_2
				|| enumTopType == SymbolType.Big4A_3);
				bool bNChinaFlag = (enumTopType == SymbolType.Big4B_1 || enumTopType == SymbolType.Big4B_2
				|| enumTopType == SymbolType.Big4B_3);
				bool bAngelFlag = (enumTopType == SymbolType.Big4C_1 || enumTopType == SymbolType.Big4C_2
				|| enumTopType == SymbolType.Big4C_3);
				bool bLambFlag = (enumTopType == SymbolType.Big4D_1 || enumTopType == SymbolType.Big4D_2
				|| enumTopType == SymbolType.Big4D_3);
				// The Big4A to Big4D pieces continue upward in the same way as the Zeus pieces, by
				// enum value plus one.
				if (bJackFlag || bNChinaFlag || bAngelFlag || bLambFlag) {
					//nIndex = 0 被处理过
					int nType = (int)enumTopType + 1;
					int nNextIdx = this.game.GetSymbolIdxByType ((SymbolType)nType);
					return nNextIdx;
				}
				bool bNotCollectItemFlag = !bJackFlag && !bNChinaFlag && !bAngelFlag && !bLambFlag;
				//这个规则，是为 arrange buffer 用的，当前是wild 2x,3x 不需要再次random
				bool bIsWild = ((int)enumCurType > 1001 && (int)enumCurType <= 1004);
				bIsWild |= ((int)enumCurType > 2001 && (int)enumCurType <= 2004);
				bIsWild |= ((int)enumCurType > 3001 && (int)enumCurType <= 3004);
				bIsWild |= ((int)enumCurType > 4001 && (int)enumCurType <= 4004);
				if (bNotCollectItemFlag && bIsWild) {
					int n = UnityEngine.Random.Range (0, 5);
					return n;
				}
			}
			#endregion
			return SymbolIdx;
		}
		/// <summary>
		/// 因为轮子本身自带的规则，造成self 规则判断不充足条件
		/// </summary>
		/// <returns>big Symbol idx</returns>
		/// <param name="SymbolIdx">Symbol index.</param>
		public int check3X3LevelSymbolSizeRule (int SymbolIdx, int nIndex, bool bResultDeck)
		{
			// Mardigras and Irish apply a size rule against the slot below, but only to rolling
			// symbols, never to result-deck ids or slot 0.
			if (nIndex < 1) {
				return SymbolIdx;
			}
			#region Mardigras
			bool bMardigrasFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras;
			if (bMardigrasFlag) {
				if (bResultDeck) {
					return SymbolIdx;
				}
				int nPreSymbolIdx = this.m_curSymbolIds [nIndex - 1];
				int nValue = MardigrasFunc.checkSymbolSizeRule (ID, SymbolIdx, nPreSymbolIdx);
				return nValue;
			}
			#endregion 
			#region Irish
			bool bIrishFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Irish;
			if (bIrishFlag) {
				if (bResultDeck) {
					return SymbolIdx;
				}
				int nPreSymbolIdx = this.m_curSymbolIds [nIndex - 1];
				int nValue = IrishFunc.checkSymbolSizeRule (ID, SymbolIdx, nPreSymbolIdx);
				return nValue;
			}
			#endregion 
			return SymbolIdx;	
		}
		public void SetSymbolRandom ()
		{
			// On FarmTestVideo every slot gets id 5, and the level's m_nPreSymbolID is set to it.
			// Otherwise each slot gets a fresh GetRandom draw.
			bool bProgressiveTestVideo = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_FarmTestVideo;
			for (int i = 0; i < m_nReelRow + m_nAddSymbolNums; i ++) {
				int idx = GetRandom ();
				if (bProgressiveTestVideo) {
					idx = 5;
					SceneSlotGame.instance.m_uiFarmTestVideoLevel.m_nPreSymbolID = idx;
				}
				SetSymbol (i, idx);
			}
		}

		public void SetSymbol (int y, int Value)
		{
			// Equivalent to a non-result, non-moving placement with no deck key.
			SetSymbol (y, Value, false);
		}

		public void SetSymbol (int y, int Value, bool bResultDeck, bool bMoveFlag = false, int nDeckKey = -1)
		{	
			//需要根据显示界面做相应调整
			bool bBigSymbolFlag = !bResultDeck || (game.m_enumLevelType != enumLEVELTYPE.enumLevelType_Zeus && game.m_enumLevelType != enumLEVELTYPE.enumLevelType_Pixie);
			// The big-symbol rules are skipped only for result-deck ids on Zeus and Pixie, whose
			// results are placed exactly as given.
			if (bBigSymbolFlag) {
				Value = checkBigSymbolIdx (Value, y);//修改big symbol
			}
			// The id is stored after each rule so that m_curSymbolIds[y] always matches the object
			// that will be spawned.
			this.m_curSymbolIds [y] = Value;
			Value = check3X3LevelSymbolSizeRule (Value, y, bResultDeck);//检查3X3关卡symbol 出现规则
			this.m_curSymbolIds [y] = Value;
			// The Witch rule is applied only while rolling, never to results.
			if (!bResultDeck) {
				Value = this.checkWitch3X3BigSymbol (Value, y, bResultDeck);
				m_curSymbolIds [y] = Value;
			}

			#region handle symbol info
			bool bLevelArab = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab;
			bool bLevelWitch = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch;
			bool bLevelRedHat = (this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat);
			// The old object has its level data cleared before it goes back to the pool, so a
			// reused object does not carry stale state.
			if (Symbols [y] != null) {

				if (bLevelArab) {
					ArabFunc.resetArabGemSymbolInfo (Symbols [y]);
				}
				if (bLevelWitch) {
					WitchFunc.resetWitchMagicBallSymbolInfo (Symbols [y]);
				}
				if (bLevelRedHat) {
					RedHatFunc.resetCollectSymbolInfo (Symbols [y]);
				}

				// SymbolShiftDown nulls the top slot first. This keeps the object that has just
				// moved down one slot from being unspawned here.
				SymbolObjectPool.Unspawn (Symbols [y]);
			}
			Symbol st = game.GetSymbol (Value); 
			GameObject go = SymbolObjectPool.Spawn (st.prfab);
			go.transform.SetParent (tr);
			go.transform.localScale = Vector3.one;
			// Static placement uses the layout slot.
			Vector3 vPos = SymbolPos [y];
			// During a shift, the new top symbol is placed one symbol height above the symbol now
			// in slot y - 1. The strip then stays seamless while the reel is mid-move, instead of
			// snapping to SymbolPos.
			if (bMoveFlag && (y >= 1)) {
				Vector3 vPrePos = Symbols [y - 1].transform.localPosition;
				vPos = vPrePos;
				vPos.y += game.m_fSymbolHeight;
			}
			go.transform.localPosition = vPos;

			bool bIsSpinSortingFlag = false;
			// z comes from getSymbolOrderZ for this reel and slot, with the spin-sorting flag set
			// for ids listed in Start.
			bool bValue1 = m_listOrderZSymbolIDs.Contains (m_curSymbolIds [y]);
			if (bValue1) {
				bIsSpinSortingFlag = true;
			}
			Vector3 vOldLoc = vPos;
			float fOrderZ = LevelCommonFunctions.getSymbolOrderZ (this.ID, y, bIsSpinSortingFlag);
			Vector3 vNewLoc = new Vector3 (vOldLoc.x, vOldLoc.y, fOrderZ);
			go.transform.localPosition = vNewLoc;
			Symbols [y] = go;
			// Moving a symbol to last sibling makes it the final child of the reel. On WildAfrica
			// every new symbol is moved.
			if (st.m_bSetLastSiblingFlag) {
				go.transform.SetAsLastSibling ();
			}
			bool bWildAfricaLevel = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_WildAfrica;
			if (bWildAfricaLevel) {
				go.transform.SetAsLastSibling ();			
			}
			bool bMardigrasFlag = this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras;
			bool bValue = st.m_bHasSymbolInfoFlag;
			//不是resutl deck 的创建前set symbol info , 已经在slot_deck中处理
			bool bValue2 = this.game.gameResult.InFreeSpin ();
			// Mardigras sets up symbol data only outside free spin. Result symbols also get their
			// deck key.
			if (bMardigrasFlag && bValue && !bValue2) {
				if (!bResultDeck) {
					MardigrasFunc.initMardigrasSymbolParam (go, y, ID);
				} else {
					MardigrasFunc.initMardigrasSymbolParam (go, y, ID, nDeckKey);
				}
			}
			if (bLevelArab) {
				ArabFunc.initArabGemSymbolParam (Symbols [y], ID);
			}
			if (bLevelWitch) {
				WitchFunc.initWitchMagicBallSymbolParam (Symbols [y], bResultDeck);
			}
			if (bLevelRedHat && !bValue2) {
				bool bLuckyWheelOn = SceneSlotGame.instance.m_uiRedHatLevel.m_bCollectCoinEnable;
				if (bLuckyWheelOn) {
					RedHatFunc.initCollectSymbolParam (Symbols [y], bResultDeck);
				}
			}
			#endregion
			// Pixie checks scatter data on every placed symbol, both result and rolling.
			if (this.game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie) {
				//检查是不是sticky scatter , 如果是bResultDeck ，直接处理，不是，就延迟到wild 落地的时候在做处理
				PixieFunc.initPixieScatterParam (st, go, this.ID);
			}
		}
		#endregion

		public void SymbolScaleReset ()
		{
			// Every slot's scale goes back to one; positions are left alone.
			for (int i = 0; i < m_nReelRow + this.m_nAddSymbolNums; i ++) {
				Symbols [i].transform.localScale = Vector3.one;
			}
		}

		#region symbol 向下位移
		public void SymbolShiftDown (int addedValue)
		{
			SymbolShiftDown (addedValue, false);
		}
		public void SymbolShiftDown (int addedValue, bool bResultDeck, int nDeckKey = -1)
		{
			// Each shift moves every slot down by one: slot i takes slot i + 1's object and id,
			// and the top slot gets addedValue. SpinCount counts the shifts.
			SpinCount++;
			for (int i = 0; i < m_nReelRow + m_nAddSymbolNums; i ++) {
				//最下面一个数据改写
				if (i == 0) {
					#region mardigras
					bool bMardigrasFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras;
					if (bMardigrasFlag) {
						SymbolInfo si = null;
						// The leaving symbol's wheel data is found in the Mardigras map first,
						// then on the object itself, and is reset either way.
						if (MardigrasFunc.m_mapWheelSymbolInfo.ContainsKey (Symbols [0])) {
							si = MardigrasFunc.m_mapWheelSymbolInfo [Symbols [0]];
						} else {
							si = Symbols [0].GetComponent<SymbolInfo> ();
						}
						if (si != null) {
							si.resetWheelStatus ();
						}	
					}
					#endregion
					#region Arab
					bool bArabFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab;
					if (bArabFlag) {
						ArabFunc.resetArabGemSymbolInfo (Symbols [0]);
					}
					#endregion
					#region Witch
					bool bWitchFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch;
					if (bWitchFlag) {
						WitchFunc.resetWitchMagicBallSymbolInfo (Symbols [0]);
					}
					#endregion
					#region RedHat
					bool bFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat;
					if (bFlag) {
						RedHatFunc.resetCollectSymbolInfo (Symbols [0]);
					}
					#endregion
					#region outside check
					// The object leaving slot 0 is kept below the reel rather than released, so it
					// stays visible while sliding out. The next line reads its count.
					m_listOutSideSymbols.Add (Symbols [0]);
					int nOutSideCount = m_listOutSideSymbols.Count;
					// Once the list exceeds m_nOutSideCount, the oldest entry is returned to the
					// pool. On Pixie its wild state is cleared first.
					if (nOutSideCount == m_nOutSideCount + 1) {
						bool bPixieFlag = game.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie;
						if (bPixieFlag) {
							PixieWildSymbolInfo pwsi = m_listOutSideSymbols [0].GetComponent<PixieWildSymbolInfo> ();
							if (pwsi != null) {
								pwsi.setPixieWild (false);
							}
						}

						SymbolObjectPool.Unspawn (m_listOutSideSymbols [0]);
						m_listOutSideSymbols.RemoveAt (0);
					}
					#endregion
					m_curSymbolIds [0] = -1;
				}

				//保证index 不会越界
				if (i == m_nReelRow + m_nAddSymbolNums - 1) {
					// Without this null, SetSymbol would unspawn the object that the slot below
					// now also references.
					Symbols [i] = null;
					SetSymbol (i, addedValue, bResultDeck, true, nDeckKey);
				} else {
					// Objects keep their on-screen x and y. Only z is redone for the new index,
					// because the order depends on the slot.
					Symbols [i] = Symbols [i + 1];
					m_curSymbolIds [i] = m_curSymbolIds [i + 1];

					bool bIsSpinSortingFlag = false;
					bool bValue1 = m_listOrderZSymbolIDs.Contains (m_curSymbolIds [i]);
					if (bValue1) {
						bIsSpinSortingFlag = true;
					}
					// The reel transform itself moves, so the children keep their local y.
					// resetReelSymbolsPos realigns them when the reel lands.
					Vector3 vOldLoc = Symbols [i].transform.localPosition;
					float fOrderZ = LevelCommonFunctions.getSymbolOrderZ (ID, i, bIsSpinSortingFlag);
					Vector3 vNewLoc = new Vector3 (vOldLoc.x, vOldLoc.y, fOrderZ);
					Symbols [i].transform.localPosition = vNewLoc;
				}
			}

		}

		#endregion

		#region 将轮子下压到图标位置
		//整体逻辑是让轮子先旋转，图标做随机原型，当前需要做图标结果赋值
		public void Spin ()
		{
			game.Acceleration = 1000f;

			float fSpeedMax = 2900f;
			// Caps the top speed so that one STEPTIME step covers at most one symbol height. A
			// symbol height of 60 gives 2000; a height of 100 gives 3333, so the 2900 stays.
			float fTempMax = game.m_fSymbolHeight / 0.03f;
			if (fSpeedMax > fTempMax) {
				fSpeedMax = fTempMax;
			}
			game.SpeedMax = fSpeedMax;
			game.RotateDistance = 1500f;

			#region 计算转动数据
			// These values feed decelerate; the reel itself starts at full speed.
			this.m_fAccAge = 0;
			this.m_fSpeedStart = fSpeedMax * this.m_fCoef;
			this.m_fSpeedEnd = fSpeedMax;
			this.m_bStartDecelerateFlag = false;

			float fSpeedRandomCoefValue = 1f;
			Speed = fSpeedMax * fSpeedRandomCoefValue;
			BoundSpeed = 10;
			this.m_fMoveDistance = 0f;
			// This is the roll distance at SpeedMax that must be used up after Stop before results
			// start. A preceding reel may enlarge it.
			this.MinimumRotateDistance = game.getReelRotateDistance (this.ID);
			this.bSlotIndicateFirst = false;
			// Starting at -RowCount means the first RowCount stop-phase shifts carry FinalValues 0
			// onward.
			this.StopOffset = -game.RowCount;
			this.SpinCount = 0;
			Vector3 v = tr.localPosition;
			tr.localPosition = v;
			// The reel starts rolling at once; Stop only sets InStop.
			InSpin = true;
			InStop = false;			
			InDamping = false;
			this.m_bZeusSortingFlag = false;
			this.m_bHasStartDectFlag = false;
			#endregion
		}
		#endregion

		public void ApplyResult (int[] values)
		{
			// This array is used as it is. Its length must cover every index that the stop phase
			// reads, which is m_nReelRow - m_nAddSymbolNums + RowCount entries.
			FinalValues = values;
		}

		public void Stop ()
		{
			// Calling Stop on a reel that isn't spinning does nothing, which keeps
			// checkStopNextReel harmless on idle reels.
			if (!this.InSpin) {
				return;
			}
			InStop = true;
		}

		public bool Completed ()
		{
			// True only when neither flag is set. This happens after the bounce finishes, after a
			// forced stop, and before the first spin.
			return !InStop && !InSpin ? true : false;
		}

		#region data

		public Transform tr;
		public SlotsGame game;
		/// <summary>
		/// 轮盘是否开始滚动
		/// </summary>
		bool InSpin = false;
		/// <summary>
		/// 轮盘是否停止
		/// </summary>
		bool InStop = false;
		public int ID;
		/// <summary>
		/// item 位置数组
		/// </summary>
		public Vector3[] SymbolPos;

		public GameObject[] Symbols;
		/// <summary>
		/// 轮盘结果数组
		/// </summary>
		[HideInInspector]
		public int[] FinalValues;
		/// <summary>
		/// check 是否为true ，这样就Arrray buffer 速度调低
		/// </summary>
		[HideInInspector]
		public bool m_bHasStartDectFlag;
		/// <summary>
		/// 轮滚速度
		/// </summary>
		public float Speed;
		/// <summary>
		/// 轮滚弹到底部的速度
		/// </summary>
		public float BoundSpeed;
		/// <summary>
		/// Downward travel since the last shift. It runs negative and gets one symbol height added
		/// back at each shift.
		/// </summary>
		private float m_fMoveDistance;
		/// <summary>
		/// 轮滚反弹到原始位置的y值
		/// </summary>
		private float m_fBoundTargetPosy;
		/// <summary>
		/// 轮滚最小距离 = 转动的次数
		/// </summary>
		public float MinimumRotateDistance;
		public bool bSlotIndicateFirst;
		/// <summary>
		/// 已经开始减速度
		/// </summary>
		bool InDamping = false;
		/// <summary>
		/// spin 时候计数
		/// </summary>
		int SpinCount = 0;

		/// <summary>
		/// 不同level 对应不同数量的值，如果是该level 推荐从下往上差个为几几几，如果不是该level，为null
		/// </summary>
		public int[] m_metaValues;

		/// <summary>
		/// 轮盘1个轮子的显示格子数目
		/// </summary>
		public int m_nReelRow;

		/// <summary>
		/// The ids of the objects in Symbols, kept in step by SetSymbol and SymbolShiftDown. The
		/// level rules read neighbouring entries from it.
		/// </summary>
		public int[] m_curSymbolIds;
		//获取下一个随机symbol时，跳过的不是第二种状态的symbol ，第二种状态的唯一性
		[HideInInspector]public bool m_bHasMardigrasWheelReel = false;

		//冲刺到前一个轮盘时候，引子特效
		private EffectObj m_ScatterEffectObj = null; 
		/// <summary>
		/// Filled in Start. Ids in this list get the spin-sorting z order.
		/// </summary>
		private List<int> m_listOrderZSymbolIDs = new List<int> ();
		bool m_bZeusSortingFlag = false;
		/// <summary>
		/// Fixed simulation step, in seconds. It also bounds SpeedMax in Spin and the per-frame cap
		/// in Update.
		/// </summary>
		const float STEPTIME = 0.03f;

		#endregion

		/// <summary>
		/// Static, so it is shared by every reel. The first reel that triggers the fire sound sets
		/// it, and a later reel or the last one clears it.
		/// </summary>
		public static bool m_bPlayingSlotFireSound = false;

		//provide to witch sticky ball
		int m_nOrderZSymbolID = -1;
		/// <summary>
		/// 连续堆叠级别专用
		/// </summary>
		int m_nStackedChoiceSeg = 0;

		#region ReelAniInfo
		[HideInInspector]public bool m_bReelAniPlaying = false;
		[HideInInspector]public float m_fAccAge = 0;
		[HideInInspector]public float m_fSpeedStart;
		[HideInInspector]public float m_fSpeedEnd;
		[HideInInspector]public bool m_bStartDecelerateFlag;
		[HideInInspector]public int m_nCurRandomIDIndex;
		#endregion

	}
}
