namespace GAMECMD
{
    /// <summary>
    /// Records that the replies carry after their fixed header (and that requests send as payload).
    /// Fields are on the wire in the order of their trailing number; names are 32 bytes.
    /// </summary>
    public struct ArmyUnit
    {
        public uint nExcelID1;
        public uint nLevel2;
        public uint nNum3;
    }

    /// <summary>
    /// One troop on the 2x3 battle grid: slot = nRow1 * 3 + nCol2.
    /// </summary>
    public struct ArmyDeploy
    {
        public uint nRow1;
        public uint nCol2;
        public uint nExcelID3;
        public uint nLevel4;
        public uint nNum5;
    }

    /// <summary>
    /// A training order of a barrack (nAutoID8).
    /// </summary>
    public struct ArmyTrainingUnit
    {
        public ulong nEventID1;
        public uint nBeginTime2;
        public uint nLeftTime3;
        public uint nTotalTime4;
        public uint nExcelID5;
        public uint nLevel6;
        public uint nNum7;
        public uint nAutoID8;
    }

    /// <summary>
    /// A training order waiting in a barrack's queue (nAutoID6); nID1 is its queue id.
    /// </summary>
    public struct ArmyWaitUnit
    {
        public uint nID1;
        public uint nType2;
        public uint nExcelID3;
        public uint nLevel4;
        public uint nNum5;
        public uint nAutoID6;
    }

    /// <summary>
    /// An outgoing march. nMarchType3: 1 marching out, 2 going home, 3 stationed.
    /// </summary>
    public struct AttackMarchStatus
    {
        public ulong nEventID1;
        public uint nCombatType2;
        public uint nMarchType3;
        public uint nMarchTime4;
        public uint nTotalTime5;
        public uint nPosX6;
        public uint nPosY7;
        public const int Len8 = 32;
        public byte[] szName9;
    }

    public struct ArenaUnit
    {
        public uint nRank1;
        public ulong nAccountID2;
        public const int Len3 = 32;
        public byte[] szName4;
        public uint nLevel5;
        public uint nHeadID6;
        public uint nTotalArmyForce7;
    }

    /// <summary>
    /// State of one event (nExcelID1 of the event table); nLeftTime3 is seconds.
    /// </summary>
    public struct ActivityStatus
    {
        public uint nExcelID1;
        public uint nStatus2;
        public uint nLeftTime3;
    }

    public struct ActivityArenaRankPlayer
    {
        public uint nRank1;
        public ulong nAccountID2;
        public uint nScore3;
        public const int Len4 = 32;
        public byte[] szName5;
        public const int Len6 = 32;
        public byte[] szGuildName7;
    }

    public struct ActivityDevelopRankPlayer
    {
        public uint nRank1;
        public ulong nAccountID2;
        public uint nScore3;
        public const int Len4 = 32;
        public byte[] szName5;
        public const int Len6 = 32;
        public byte[] szGuildName7;
    }

    public struct ActivityChampion
    {
        public ulong nAccountID1;
        public const int Len2 = 32;
        public byte[] szName3;
    }

    public struct BlackListUnit
    {
        public ulong nAccountID1;
        public const int Len2 = 32;
        public byte[] szName3;
        public uint nLevel4;
        public uint nHeadID5;
        public uint nLastLoginTime6;
        public uint nTotalArmyForce7;
        public const int Len8 = 32;
        public byte[] szGuildName9;
    }

    /// <summary>
    /// A building quest as the quest list carries it: bFinished3 is 1 once done.
    /// </summary>
    public struct BuildingQuest
    {
        public uint nBuildingID1;
        public uint nVal2;
        public byte bFinished3;
    }

    /// <summary>
    /// A member of a treasure-hunt team; nStatus6 is 0 not deployed, 1 deployed, then EM_TEAM_STATUS.
    /// </summary>
    public struct BuriedTreasureTeam
    {
        public ulong nAccountID1;
        public const int Len2 = 32;
        public byte[] szName3;
        public uint nLevel4;
        public uint nHeadID5;
        public uint nStatus6;
        public uint nArmyForce7;
        public uint nLeftArmyForce8;
        public const int Len9 = 32;
        public byte[] szGuildName10;
    }

    /// <summary>
    /// A treasure-hunt team open to join; nStatus3 is 0 while it still takes members.
    /// </summary>
    public struct BuriedTreasureList
    {
        public ulong nInstanceID1;
        public uint nPlayerNum2;
        public uint nStatus3;
        public uint nTeamArmyForce4;
        public const int Len5 = 32;
        public byte[] szLeaderName6;
    }

    /// <summary>
    /// Loot of a treasure-hunt level: nType2 is an EM_BuriedTreasureType, nExtData3 its id.
    /// </summary>
    public struct BuriedTreasureLoot
    {
        public uint nLevel1;
        public uint nType2;
        public uint nExtData3;
        public uint nNum4;
    }

    /// <summary>
    /// A notice (announcement): its title and text follow their lengths.
    /// </summary>
    public struct Web_Notification_T
    {
        public uint nNotificationID1;
        public uint nType2;
        public uint nTime3;
        public int nTitleLen4;
        public byte[] pszTitle5;
        public int nContentLen6;
        public byte[] pszContent7;
    }

    /// <summary>
    /// Named only by the files that alias it (against UnityEngine.EventType).
    /// </summary>
    public struct EventType
    {
    }

    /// <summary>
    /// Pushed when an army occupying the player's city is recalled; the handler only refreshes.
    /// </summary>
    internal struct STC_GAMECMD_CITY_OCCUPY_RECALL_ARMY_NOTIFY_T
    {
    }

    /// <summary>
    /// Pushed when a counter-siege assist fights; the handler only refreshes.
    /// </summary>
    internal struct STC_GAMECMD_COMBAT_NOTIFY_COUNTER_ASSIST_T
    {
    }
}
