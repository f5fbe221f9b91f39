/*
 * Holds one friend's profile as parsed from server JSON and keeps it current, recording which
 * fields changed. Each RefreshData overload or Reset method compares incoming values with the
 * stored ones and ORs a CustomInfoDataState flag into a private bitmask for every difference. When
 * refreshCallback is set, it then receives that mask, which GetState clears in the same step; with
 * no callback the flags pile up until GetState is called. ToJson and ToFriendInfo write the values
 * back out under the same JSON keys the constructor reads.
 */
namespace Base
{
	public class FriendData
	{
		public string gpId {get; private set;}
		public string name {get; private set;}
		public int sex {get; private set;}
		public int icon {get; private set;}
		public int level {get; private set;}
		public int lastLoginTime {get; private set;}
		public int vipLevel {get; private set;}
		public int hasPp {get; private set;}
		public int getV {get; private set;}
		public int sendV {get; private set;}
		public bool isRed {get; private set;}
		public int battlePower{get;private set;}
		public int mRank {get;private set;}
		public string mGuildName {get;private set;}
		public string mCoupleName{get;private set;}
		
		/// <summary>
		/// While true, isRed is left untouched by every refresh path and by ResetIsRed, so the
		/// stored red flag keeps its value.
		/// </summary>
		public bool redLock;
		/// <summary>
		/// Receives the changed-field mask after a refresh; by the time it runs, the stored mask
		/// has already been cleared.
		/// </summary>
		public SystemDelegate.IntDelegate refreshCallback;
		
		/// <summary>
		/// Bitmask of CustomInfoDataState flags for the fields changed since the last GetState
		/// call.
		/// </summary>
		private int state;
		
		/// <summary>
		/// Only gpId, name, icon and level are required. Every other key is optional and falls back
		/// to a default or to the type's default value. Construction never sets change flags.
		/// </summary>
		public FriendData(JsonValue json)
		{
			gpId = json.Get("gpId").GetString();
			name = json.Get("name").GetString();
			// sex is taken from the heroId key; without that key the friend is treated as male.
			if(json.HasKey("heroId"))
			{
				sex = json.Get("heroId").GetInt();
			}
			else
			{
				sex = (int)AvatarSex.Male;
			}
			icon = json.Get("icon").GetInt();
			level = json.Get("level").GetInt();
			if(json.HasKey("fromLastUpdateTime"))
			{
				lastLoginTime = json.Get("fromLastUpdateTime").GetInt();
			}
			else
			{
				// -1 marks an unknown last-login value; the FriendData overload of RefreshData
				// will not copy a -1 over a known value.
				lastLoginTime = -1;
			}
			if(json.HasKey("vipLevel"))
			{
				vipLevel = json.Get("vipLevel").GetInt();
			}else{
				vipLevel = -1;  // 需求 不开通vip不显示vip等级
			}
			if(json.HasKey("hasPp"))
			{
				hasPp = json.Get("hasPp").GetInt();
			}
			if(json.HasKey("hasRece"))
			{
				getV = json.Get("hasRece").GetInt();
			}
			if(json.HasKey("hasGive"))
			{
				sendV = json.Get("hasGive").GetInt();
			}
			if(json.HasKey("isRed") && !redLock)
			{
				isRed = json.Get("isRed").GetBoolean();
			}
			if(json.HasKey("battleCombat"))
			{
				battlePower = json.Get("battleCombat").GetInt();
			}
			if(json.HasKey("arenaRank"))
			{
				mRank = json.Get("arenaRank").GetInt();
			}
			if(json.HasKey("societyName"))
			{
				mGuildName = json.Get("societyName").GetString();
			}
			if(json.HasKey("coupleName"))
			{
				mCoupleName = json.Get("coupleName").GetString();
			}else{
				mCoupleName = string.Empty;
			}
			// A freshly parsed object reports no changes.
			state = (int)CustomInfoDataState.Null;
		}
		
		/// <summary>
		/// Read-and-clear, so each change is reported once. Example: after the icon and level
		/// change, the first call returns Icon|Level and a second call returns Null.
		/// </summary>
		public int GetState()
		{
			int stateTemp = state;
			state = (int)CustomInfoDataState.Null;
			return stateTemp;
		}
		
		/// <summary>
		/// Merges another FriendData field by field. hasPp, getV and sendV all raise the same
		/// PPvalue flag, so a listener cannot tell which of the three moved.
		/// </summary>
		public void RefreshData(FriendData data){
			string nameTemp = data.name;
			if (name == null || nameTemp != name) {
				name = nameTemp;
				state |= (int)CustomInfoDataState.Name;
			}
			int iconTemp = data.icon;
			if(icon != iconTemp)
			{
				icon = iconTemp;
				state |= (int)CustomInfoDataState.Icon;
			}
			int levelTemp = data.level;
			if(level != levelTemp)
			{
				level = levelTemp;
				state |= (int)CustomInfoDataState.Level;
			}
			int lastLoginTimeTemp = data.lastLoginTime;
			// An incoming -1 means the source had no fromLastUpdateTime, so the stored time is
			// kept.
			if(lastLoginTime != lastLoginTimeTemp && lastLoginTimeTemp != -1)
			{
				lastLoginTime = lastLoginTimeTemp;
				state |= (int)CustomInfoDataState.LastLoginTime;
			}
			int vipLevelTemp = data.vipLevel;
			if(vipLevel != vipLevelTemp)
			{
				vipLevel = vipLevelTemp;
				state |= (int)CustomInfoDataState.VipLevel;
			}
			int hasPpTemp = data.hasPp;
			if(hasPp != hasPpTemp)
			{
				hasPp = hasPpTemp;
				state |= (int)CustomInfoDataState.PPvalue;
			}
			int getVTemp = data.getV;
			if(getV != getVTemp)
			{
				getV = getVTemp;
				state |= (int)CustomInfoDataState.PPvalue;
			}
			int sendVTemp = data.sendV;
			if(sendV != sendVTemp)
			{
				sendV = sendVTemp;
				state |= (int)CustomInfoDataState.PPvalue;
			}
			if(!redLock)
			{
				bool isRedTemp = data.isRed;
				if(isRed != isRedTemp)
				{
					isRed = isRedTemp;
					state |= (int)CustomInfoDataState.IsRed;
				}
			}
			// These three fields are overwritten without setting flags, so their changes are never
			// reported. The couple name and sex are not updated here at all.
			battlePower = data.battlePower;
			mRank = data.mRank;
			mGuildName = data.mGuildName;
			if(refreshCallback != null)
			{
				refreshCallback(GetState());
			}
		}
		/// <summary>
		/// Does the same merge straight from JSON. name, icon and level must be present; every
		/// other field changes only when its key appears, so a partial reply leaves the rest as
		/// they were.
		/// </summary>
		public void  RefreshData(JsonValue json){
			string nameTemp = json.Get("name").GetString();
			if (name == null || nameTemp != name) {
				name = nameTemp;
				state |= (int)CustomInfoDataState.Name;
			}
			int iconTemp = json.Get("icon").GetInt();
			if(icon != iconTemp)
			{
				icon = iconTemp;
				state |= (int)CustomInfoDataState.Icon;
			}
			int levelTemp = json.Get("level").GetInt();
			if(level != levelTemp)
			{
				level = levelTemp;
				state |= (int)CustomInfoDataState.Level;
			}
			if(json.HasKey("fromLastUpdateTime"))
			{
				int lastLoginTimeTemp = json.Get("fromLastUpdateTime").GetInt();
				if(lastLoginTime != lastLoginTimeTemp)
				{
					lastLoginTime = lastLoginTimeTemp;
					state |= (int)CustomInfoDataState.LastLoginTime;
				}
			}
			if(json.HasKey("vipLevel"))
			{
				int vipLevelTemp = json.Get("vipLevel").GetInt();
				if(vipLevel != vipLevelTemp)
				{
					vipLevel = vipLevelTemp;
					state |= (int)CustomInfoDataState.VipLevel;
				}
			}
			if(json.HasKey("hasPp"))
			{
				int hasPpTemp = json.Get("hasPp").GetInt();
				if(hasPp != hasPpTemp)
				{
					hasPp = hasPpTemp;
					state |= (int)CustomInfoDataState.PPvalue;
				}
			}
			if(json.HasKey("hasRece"))
			{
				int getVTemp = json.Get("hasRece").GetInt();
				if(getV != getVTemp)
				{
					getV = getVTemp;
					state |= (int)CustomInfoDataState.PPvalue;
				}
			}
			if(json.HasKey("hasGive"))
			{
				int sendVTemp = json.Get("hasGive").GetInt();
				
				if(sendV != sendVTemp)
				{
					sendV = sendVTemp;
					state |= (int)CustomInfoDataState.PPvalue;
				}
			}
			if(json.HasKey("isRed") && !redLock)
			{
				bool isRedTemp = json.Get("isRed").GetBoolean();
				if(isRed != isRedTemp)
				{
					isRed = isRedTemp;
					state |= (int)CustomInfoDataState.IsRed;
				}
			}
			if(json.HasKey("battleCombat"))
			{
				battlePower = json.Get("battleCombat").GetInt();
			}
			if(json.HasKey("arenaRank"))
			{
				mRank = json.Get("arenaRank").GetInt();
			}
			if(json.HasKey("societyName"))
			{
				mGuildName = json.Get("societyName").GetString();
			}
			
			if(refreshCallback != null)
			{
				refreshCallback(GetState());
			}
		}
		
		/// <summary>
		/// Each Reset method updates a single field and fires refreshCallback only when the value
		/// actually differs; passing an equal value does nothing.
		/// </summary>
		public void ResetLastTime(int lastTime)
		{
			if (lastLoginTime != lastTime)
			{
				lastLoginTime = lastTime;
				state |= (int)CustomInfoDataState.LastLoginTime;
				if (refreshCallback != null)
				{
					refreshCallback(GetState());
				}
			}
		}
		
		public void ResetGetV(int newValue)
		{
			if (getV != newValue)
			{
				getV = newValue;
				state |= (int)CustomInfoDataState.PPvalue;
				if (refreshCallback != null)
				{
					refreshCallback(GetState());
				}
			}
		}
		
		public void ResetSendV(int newValue)
		{
			if (sendV != newValue)
			{
				sendV = newValue;
				state |= (int)CustomInfoDataState.PPvalue;
				if (refreshCallback != null)
				{
					refreshCallback(GetState());
				}
			}
		}
		
		public void ResetIsRed(bool newState)
		{
			// Besides needing a different value, this does nothing while redLock is set.
			if (isRed != newState && !redLock)
			{
				isRed = newState;
				state |= (int)CustomInfoDataState.IsRed;
				if (refreshCallback != null)
				{
					refreshCallback(GetState());
				}
			}
		}
		
		/// <summary>
		/// Writes a subset of the profile. Last-login time, arena rank and the pp counters are left
		/// out, and the guild name is omitted when it is null or empty.
		/// </summary>
		public JsonValue ToJson()
		{
			JsonValue json = new JsonValue();
			json.Add("gpId", gpId);
			json.Add("name", name);
			json.Add("heroId", sex);
			json.Add("icon", icon);
			json.Add("level", level);
			json.Add("isRed", isRed);
			if(!string.IsNullOrEmpty(mGuildName))
			{
				json.Add("societyName",mGuildName);
			}
			json.Add("coupleName",mCoupleName);
			json.Add("battleCombat",battlePower);
			json.Add("vipLevel",vipLevel);
			return json;
		}
		/// <summary>
		/// Builds a FriendInfo from JSON keyed like the server data the constructor reads, so getV
		/// goes back under hasRece and sendV under hasGive. Unlike ToJson, this carries last-login
		/// time, rank and the pp counters but not isRed.
		/// </summary>
		public FriendInfo ToFriendInfo()
		{
			JsonValue json = new JsonValue();
			json.Add("gpId",gpId);
			json.Add("icon",icon);
			json.Add("level",level);
			json.Add("battleCombat",battlePower);
			json.Add("fromLastUpdateTime",lastLoginTime);
			json.Add("name",name);
			json.Add("hasPp",hasPp);
			json.Add("hasRece",getV);
			json.Add("hasGive",sendV);
			json.Add("vipLevel",vipLevel);
			json.Add("arenaRank",mRank);
			if(!string.IsNullOrEmpty(mGuildName))
			{
				json.Add("societyName",mGuildName);
			}
			json.Add("heroId",sex);
			json.Add("coupleName",mCoupleName);
			return new FriendInfo(json);
		}
	}
}
