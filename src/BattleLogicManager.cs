/*
 * Runs a seeded, turn-based battle between an attacking and a defending army, each laid out on a
 * MAX_ROW by MAX_COLUMN grid, and packs the casualties into a byte buffer. InitialServerData
 * decodes server bytes into unit cells and fleet settings and passes them to InitialData, which
 * resets all battle state. StartBattle then calls Tick until it reports the end, and serializes
 * the dead count of each cell. Each Tick does one of two things: it gives the side that just acted
 * a one-off fleet strike roll, or it lets the side with fewer completed rounds fire its next
 * living cell, whose soldier type picks the targets. AttackResult turns hits, crits and counter
 * rates into kills, RefreshMatrixData writes them back to the grid, and ShowAnimationCallBack,
 * when set, receives each strike. InitialData must run before Tick or StartBattle, and the static
 * round counters are shared by all instances.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class BattleLogicManager
{
    /// <summary>
    /// Counts GetNextSoldierMatrix calls during one search; Tick zeroes it before each search, so
    /// the recursion stops after MAX_ROW * MAX_COLUMN cells.
    /// </summary>
    public int FindNum;
    /// <summary>
    /// Grids are indexed [row, column]; InitialData drops units whose row is outside 0..MAX_ROW-1
    /// or whose column is outside 0..MAX_COLUMN-1.
    /// </summary>
    public static int MAX_ROW = 2;
    public static int MAX_COLUMN = 3;
    /// <summary>
    /// Round limit checked by IsBattleEnd; reaching it gives the battle to the defender.
    /// </summary>
    public static int max_tick = 40;
    /// <summary>
    /// Static copies of the latest round counts, updated by CheckAttackRound and CheckDefenseRound.
    /// </summary>
    public static int AttackRound = 0;
    public static int DefenseRound = 0;
    /// <summary>
    /// Completed rounds per side; Tick lets the side with fewer completed rounds act next.
    /// </summary>
    private int attack_round = 0;
    private int defense_round = 0;


    /// <summary>
    /// Created from the seed in InitialData; every hit, crit and fleet roll draws from it in a
    /// fixed order, so adding or reordering Next calls shifts all later rolls.
    /// </summary>
    private BattleLogic.Random random;
    private int random_seed = 0;
    /// <summary>
    /// Breaks ties when both sides have completed the same number of rounds; it is flipped after
    /// every soldier action, so at equal rounds the sides alternate.
    /// </summary>
    private bool attack_first = false;
    /// <summary>
    /// Set right after this side's soldier acts, so the next Tick gives this side one fleet roll;
    /// CheckFleetSupport clears the flags again.
    /// </summary>
    private bool attack_check_fleet = false;
    private bool defense_check_fleet = false;
    /// <summary>
    /// Outcome code: 1 when only the attacker has troops left, 2 when the defender wins by wipe-out
    /// or by the round limit, 0 when Tick finds no unit to fire.
    /// </summary>
    private byte battle_rst = 0;
    /// <summary>
    /// Cursor on the last attacking cell that fired; it starts at (-1,-1) so the first search
    /// begins at (0,0), and fleet strikes copy its position.
    /// </summary>
    private BattleMatrixData attack_fire_unit;
    /// <summary>
    /// Reusable one-soldier unit that stands for the attacker's fleet strike.
    /// </summary>
    private BattleMatrixData atk_fleet_fire_unit;
    private FleetSupportData attack_fleet_support;
    private BattleMatrixData defense_fire_unit;
    private BattleMatrixData def_fleet_fire_unit;
    private FleetSupportData defense_fleet_support;

    /// <summary>
    /// InitialData fills every cell of both grids, so later loops read cells without null checks.
    /// </summary>
    private BattleMatrixData[,] attack_data = new BattleMatrixData[MAX_ROW, MAX_COLUMN];
    private BattleMatrixData[,] defense_data = new BattleMatrixData[MAX_ROW, MAX_COLUMN];
    /// <summary>
    /// Counter multipliers read by GetCounterRate; InitialServerData loads exactly four entries.
    /// </summary>
    public List<SoldierCounterData> CounterList = new List<SoldierCounterData>();

    /// <summary>
    /// Counts soldier actions starting at 1; ticks that end in a fleet strike or end the battle do
    /// not advance it.
    /// </summary>
    private int tick_num = 1;
    /// <summary>
    /// Receives each strike's result synchronously, after the grid has been updated.
    /// </summary>
    public delegate void ShowAnimation(BattleTickData battle_tick_data);
    public ShowAnimation ShowAnimationCallBack = null;

    /// <summary>
    /// Returns 0 on success; -1 when counter_data is not exactly four SoldierCounterData records;
    /// -2 when the unit records after the ServerBattleParam header do not fill the rest of
    /// soldier_data exactly; -3 after logging any exception thrown while decoding.
    /// </summary>
    public int InitialServerData(byte[] soldier_data, byte[] counter_data)
    {
        int rst = 0;
        try
        {

            if (U3dCmn.GetSizeofSimpleStructure<SoldierCounterData>() * 4 != counter_data.Length)
            {
                return -1;
            }
            CounterList.Clear();
            SoldierCounterData[] counters = DataConvert.ByteToStructArray<SoldierCounterData>(counter_data, 4);
            for (int i = 0; i < counters.Length; i++)
            {
                CounterList.Add(counters[i]);
            }

            // soldier_data layout: a ServerBattleParam header, then AttackNum27 attacker records,
            // then DefenseNum28 defender records, each record a ServerBattleMatrixData.
            ServerBattleParam server_param = DataConvert.ByteToStruct<ServerBattleParam>(soldier_data);
            int param_len = U3dCmn.GetSizeofSimpleStructure<ServerBattleParam>();
            int soldier_data_len = soldier_data.Length - param_len;

            byte[] matrix_data = new byte[soldier_data_len];
            Array.Copy(soldier_data, param_len, matrix_data, 0, soldier_data_len);

            int attacker_len = U3dCmn.GetSizeofSimpleStructure<ServerBattleMatrixData>() * server_param.AttackNum27;
            int defender_len = U3dCmn.GetSizeofSimpleStructure<ServerBattleMatrixData>() * server_param.DefenseNum28;

            // Example: with a header of H bytes, records of R bytes, 3 attackers and 2 defenders,
            // soldier_data must be exactly H + 5R bytes, or nothing is initialised.
            if (attacker_len + defender_len == soldier_data_len)
            {
                // Server values are scaled by 100 into the percentage scale that the random rolls
                // are compared against.
                int attack_crit = Convert.ToInt32(server_param.AttackCrit3 * 100);
                int attack_resistance = Convert.ToInt32(server_param.AttackResistance4 * 100);
                int attack_accurate = Convert.ToInt32(server_param.AttackAccurate6 * 100);
                int attack_avoid = Convert.ToInt32(server_param.AttackAvoid5 * 100);

                byte[] attacker = new byte[attacker_len];
                Array.Copy(matrix_data, 0, attacker, 0, attacker_len);

                ServerBattleMatrixData[] attak_matrix = DataConvert.ByteToStructArray<ServerBattleMatrixData>(attacker, server_param.AttackNum27);
                BattleMatrixData[] attacker_soldier_matrix = new BattleMatrixData[attak_matrix.Length];
                for (int i = 0; i < attak_matrix.Length; i++)
                {
                    BattleMatrixData s_matrix = new BattleMatrixData();
                    s_matrix.Attack = true;
                    s_matrix.SoldierID = attak_matrix[i].SoldierID3;
                    s_matrix.SoldierLevel = attak_matrix[i].SoldierLevel4;
                    s_matrix.PosX = attak_matrix[i].PosX1;
                    s_matrix.PosY = attak_matrix[i].PosY2;
                    s_matrix.Atk = attak_matrix[i].Atk5;
                    s_matrix.Def = attak_matrix[i].Def6;
                    // OriginalNum keeps the starting count; StartBattle reports OriginalNum - Num
                    // as deaths.
                    s_matrix.OriginalNum = attak_matrix[i].Num7;
                    s_matrix.Num = attak_matrix[i].Num7;
                    // Crit, resistance, accuracy and avoid come from the side's header, so every
                    // unit on one side shares them.
                    s_matrix.Crit = attack_crit;
                    s_matrix.Resistance = attack_resistance;
                    s_matrix.Accurate = attack_accurate;
                    s_matrix.Avoid = attack_avoid;
                    attacker_soldier_matrix[i] = s_matrix;
                }
                // The fleet reuses the side's crit and accuracy, and a weapon is enabled only when
                // its open flag equals exactly 1.
                FleetSupportData attack_fleet = new FleetSupportData();
                attack_fleet.MissileAtk = server_param.AttackerFleetMissileAtk12;
                attack_fleet.MissileRate = Convert.ToInt32(server_param.AttackerFleetMissileRate13 * 100);
                attack_fleet.MissileCrit = attack_crit;
                attack_fleet.MissileAccurate = attack_accurate;
                attack_fleet.MissileOpen = (server_param.AttackerFleetMissileOpen14 == 1) ? true : false;
                attack_fleet.ArtilleryAtk = server_param.AttackerFleetArtilleryAtk16;
                attack_fleet.ArtilleryRate = Convert.ToInt32(server_param.AttackerFleetArtilleryRate17 * 100);
                attack_fleet.ArtilleryCrit = attack_crit;
                attack_fleet.ArtilleryAccurate = attack_accurate;
                attack_fleet.ArtilleryOpen = (server_param.AttackerFleetArtilleryOpen18 == 1) ? true : false;


                int defense_crit = Convert.ToInt32(server_param.DefenseCrit7 * 100);
                int defense_resistance = Convert.ToInt32(server_param.DefenseResistance8 * 100);
                int defense_accurate = Convert.ToInt32(server_param.DefenseAccurate10 * 100);
                int defense_avoid = Convert.ToInt32(server_param.DefenseAvoid9 * 100);

                byte[] defender = new byte[defender_len];
                // Defender records start right after the attacker block.
                Array.Copy(matrix_data, attacker_len, defender, 0, defender_len);
                ServerBattleMatrixData[] defend_matrix = DataConvert.ByteToStructArray<ServerBattleMatrixData>(defender, server_param.DefenseNum28);
                BattleMatrixData[] defender_soldier_matrix = new BattleMatrixData[defend_matrix.Length];
                for (int i = 0; i < defend_matrix.Length; i++)
                {
                    BattleMatrixData d_matrix = new BattleMatrixData();
                    d_matrix.Attack = false;
                    d_matrix.SoldierID = defend_matrix[i].SoldierID3;
                    d_matrix.SoldierLevel = defend_matrix[i].SoldierLevel4;
                    d_matrix.PosX = defend_matrix[i].PosX1;
                    d_matrix.PosY = defend_matrix[i].PosY2;
                    d_matrix.Atk = defend_matrix[i].Atk5;
                    d_matrix.Def = defend_matrix[i].Def6;
                    d_matrix.OriginalNum = defend_matrix[i].Num7;
                    d_matrix.Num = defend_matrix[i].Num7;
                    d_matrix.Crit = defense_crit;
                    d_matrix.Resistance = defense_resistance;
                    d_matrix.Accurate = defense_accurate;
                    d_matrix.Avoid = defense_avoid;
                    defender_soldier_matrix[i] = d_matrix;
                }
                FleetSupportData defense_fleet = new FleetSupportData();
                defense_fleet.MissileAtk = server_param.DefenderFleetMissileAtk20;
                defense_fleet.MissileRate = Convert.ToInt32(server_param.DefenderFleetMissileRate21 * 100);
                defense_fleet.MissileCrit = defense_crit;
                defense_fleet.MissileAccurate = defense_accurate;
                defense_fleet.MissileOpen = (server_param.DefenderFleetMissileOpen22 == 1) ? true : false;
                defense_fleet.ArtilleryAtk = server_param.DefenderFleetArtilleryAtk24;
                defense_fleet.ArtilleryRate = Convert.ToInt32(server_param.DefenderFleetArtilleryRate25 * 100);
                defense_fleet.ArtilleryCrit = defense_crit;
                defense_fleet.ArtilleryAccurate = defense_accurate;
                defense_fleet.ArtilleryOpen = (server_param.DefenderFleetArtilleryOpen26 == 1) ? true : false;


                // Any AttackFirst2 value other than 1 counts as false.
                InitialData(attacker_soldier_matrix, attack_fleet, defender_soldier_matrix, defense_fleet, CounterList, server_param.RandomSeed1, (server_param.AttackFirst2 == 1) ? true : false);
            }
            else
            {
                rst = -2;
            }
        }
        catch (Exception e)
        {
            LogPrint(e.Message + "--" + e.StackTrace);
            return -3;
        }
        return rst;
    }

    /// <summary>
    /// Runs the whole battle synchronously and returns a ServerBattleRst header, followed by
    /// attacker result records and then defender result records; requires InitialData or a
    /// successful InitialServerData first.
    /// </summary>
    public byte[] StartBattle()
    {
        // The loop ends only when Tick returns true, which happens once IsBattleEnd or an empty
        // side ends the battle.
        while (Tick() == false)
        {

        }
        //戰鬥結束後計算結果
        List<ServerBattleResultData> attack_rsts = new List<ServerBattleResultData>();

        // Only cells that were loaded with troops (OriginalNum > 0) are reported, in grid order;
        // for example, 50 at the start and 12 left gives 38 dead.
        foreach (BattleMatrixData s in attack_data)
        {
            if (s.OriginalNum > 0)
            {
                int dead_num = s.OriginalNum - s.Num;
                ServerBattleResultData sr = new ServerBattleResultData();
                sr.PosX1 = s.PosX;
                sr.PosY2 = s.PosY;
                sr.DeadNum3 = dead_num;
                attack_rsts.Add(sr);
            }
        }

        List<ServerBattleResultData> def_rsts = new List<ServerBattleResultData>();

        foreach (BattleMatrixData s in defense_data)
        {
            if (s.OriginalNum > 0)
            {
                int dead_num = s.OriginalNum - s.Num;
                ServerBattleResultData sr = new ServerBattleResultData();
                sr.PosX1 = s.PosX;
                sr.PosY2 = s.PosY;
                sr.DeadNum3 = dead_num;
                def_rsts.Add(sr);
            }
        }

        ServerBattleRst main_rst = new ServerBattleRst();
        main_rst.BattleResult1 = battle_rst;
        main_rst.AttackResultNum2 = attack_rsts.Count;
        main_rst.DefenseResultNum3 = def_rsts.Count;
        byte[] main_rsts = DataConvert.StructToByte<ServerBattleRst>(main_rst);
        byte[] attack_bytes = DataConvert.StructArrayToByte<ServerBattleResultData>(attack_rsts.ToArray());
        byte[] defense_bytes = DataConvert.StructArrayToByte<ServerBattleResultData>(def_rsts.ToArray());

        // Concatenation order: header, then AttackResultNum2 attacker records, then
        // DefenseResultNum3 defender records.
        byte[] rst = new byte[main_rsts.Length + attack_bytes.Length + defense_bytes.Length];
        System.Array.Copy(main_rsts, 0, rst, 0, main_rsts.Length);
        System.Array.Copy(attack_bytes, 0, rst, main_rsts.Length, attack_bytes.Length);
        System.Array.Copy(defense_bytes, 0, rst, main_rsts.Length + attack_bytes.Length, defense_bytes.Length);
        return rst;
    }

    public void OutputResult()
    {

    }


    /// <summary>
    /// The counter list is taken by reference and not copied. AttackRound and DefenseRound are
    /// static mirrors of the latest counts, so they are shared by every instance.
    /// </summary>
    public void InitialData(BattleMatrixData[] AttackMatrix,
                            FleetSupportData AttackFleetSupport,
                            BattleMatrixData[] DefenseMatrix,
                            FleetSupportData DefenseFleetSupport,
                            List<SoldierCounterData> CounterData,
                            int RandomSeed,
                            bool AttackFirst)
    {
        CounterList = CounterData;
        // All battle state is reset here, so one instance can be reused for another battle.
        tick_num = 1;
        attack_round = 0;
        defense_round = 0;
        AttackRound = 0;
        DefenseRound = 0;

        // Blank cells go in first, so every grid position holds a non-null cell; positions with no
        // unit keep these blanks.
        MemSetMatrixData(ref attack_data, true);
        attack_fleet_support = AttackFleetSupport;
        MemSetMatrixData(ref defense_data, false);
        defense_fleet_support = DefenseFleetSupport;

        random = new BattleLogic.Random(RandomSeed);

        attack_first = AttackFirst;
        attack_check_fleet = false;
        defense_check_fleet = false;

        // Fire cursors start at (-1,-1), which GetNextSoldierMatrix treats as "begin at (0,0)".
        atk_fleet_fire_unit = new BattleMatrixData();
        atk_fleet_fire_unit.PosX = -1;
        atk_fleet_fire_unit.PosY = -1;

        attack_fire_unit = new BattleMatrixData();
        attack_fire_unit.PosX = -1;
        attack_fire_unit.PosY = -1;

        def_fleet_fire_unit = new BattleMatrixData();
        def_fleet_fire_unit.PosX = -1;
        def_fleet_fire_unit.PosY = -1;

        defense_fire_unit = new BattleMatrixData();
        defense_fire_unit.PosX = -1;
        defense_fire_unit.PosY = -1;

        // Units outside the grid are skipped, and when two units share a position only the later
        // one stays. The cell holds the caller's object itself, so the battle changes that
        // object's Num and Hurt.
        for (int i = 0; i < AttackMatrix.Length; i++)
        {
            if (AttackMatrix[i].PosX >= 0 && AttackMatrix[i].PosX < MAX_ROW && AttackMatrix[i].PosY >= 0 && AttackMatrix[i].PosY < MAX_COLUMN)
            {
                attack_data[AttackMatrix[i].PosX, AttackMatrix[i].PosY] = AttackMatrix[i];
            }
        }

        for (int i = 0; i < DefenseMatrix.Length; i++)
        {
            if (DefenseMatrix[i].PosX >= 0 && DefenseMatrix[i].PosX < MAX_ROW && DefenseMatrix[i].PosY >= 0 && DefenseMatrix[i].PosY < MAX_COLUMN)
            {
                defense_data[DefenseMatrix[i].PosX, DefenseMatrix[i].PosY] = DefenseMatrix[i];
            }
        }
    }

    /// <summary>
    /// Replaces every cell with a fresh object stamped with its own position and side, no carried
    /// damage and no attack taken this round.
    /// </summary>
    private void MemSetMatrixData(ref BattleMatrixData[,] matrix, bool attack)
    {
        for (int i = 0; i < MAX_ROW; i++)
        {
            for (int j = 0; j < MAX_COLUMN; j++)
            {
                matrix[i, j] = new BattleMatrixData();
                matrix[i, j].PosX = i;
                matrix[i, j].PosY = j;
                matrix[i, j].Attack = attack;
                matrix[i, j].Hurt = 0;
                matrix[i, j].FinishAtk = false;
            }
        }
    }

    /// <summary>
    /// Performs one step and returns true once the battle is over. A step is either a fleet strike
    /// by the side that acted last or one soldier action; a fleet strike returns false without
    /// advancing tick_num.
    /// </summary>
    public bool Tick()
    {
        bool rst = false;
        if (IsBattleEnd())
        {
            return true;
        }
        bool attack_then_defense = true;

        // A fleet strike uses up the whole tick, so no soldier fires in it.
        if (CheckFleetSupport())
        {
            return rst;
        }
        // The side with more completed rounds waits: attack_round 3 and defense_round 2 lets the
        // defender act. Equal rounds fall back to attack_first.
        if (attack_round > defense_round)
        {
            attack_then_defense = false;
        }
        else if (attack_round < defense_round)
        {
            attack_then_defense = true;
        }
        else
        {
            attack_then_defense = attack_first;
        }

        //由attaccker 開始攻擊
        if (attack_then_defense)
        {
            FindNum = 0;
            // Moves the attacker cursor to the next living cell after the one that fired last,
            // wrapping from the last cell back to (0,0).
            attack_fire_unit = GetNextSoldierMatrix(attack_fire_unit, attack_data);
            if (attack_fire_unit == null)
            {
                //攻方無兵攻擊
                battle_rst = 0;
                return true;
            }
            // SoldierID picks the targeting rule: 1 hits one target, 2 one per column, 3 a column,
            // 4 every living cell. Other IDs deal no damage but still use up the turn and count as
            // having fired.
            switch (attack_fire_unit.SoldierID)
            {
                case 1:
                    SwordsManAttack(attack_fire_unit, ref defense_data);
                    break;
                case 2:
                    ArcherAttack(attack_fire_unit, ref defense_data);
                    break;
                case 3:
                    CavalryAttack(attack_fire_unit, ref defense_data);
                    break;
                case 4:
                    CatapultAttack(attack_fire_unit, ref defense_data);
                    break;
                default:
                    break;
            }
            // Both rounds are checked because this attack may have killed the last defender cells
            // that had not fired yet, which completes the defender's round as well.
            SetMatrixFinishAtk(attack_fire_unit);
            CheckAttackRound();
            CheckDefenseRound();

            // Hands the tie-break to the other side and gives the attacker's fleet its roll on the
            // next Tick.
            attack_first = false;
            attack_check_fleet = true;

        }
        else if (!attack_then_defense)
        {
            FindNum = 0;
            defense_fire_unit = GetNextSoldierMatrix(defense_fire_unit, defense_data);

            if (defense_fire_unit == null)
            {
                //防守方無兵防守
                battle_rst = 0;
                return true;
            }
            switch (defense_fire_unit.SoldierID)
            {
                case 1:
                    SwordsManAttack(defense_fire_unit, ref attack_data);
                    break;
                case 2:
                    ArcherAttack(defense_fire_unit, ref attack_data);
                    break;
                case 3:
                    CavalryAttack(defense_fire_unit, ref attack_data);
                    break;
                case 4:
                    CatapultAttack(defense_fire_unit, ref attack_data);
                    break;
                default:
                    break;
            }
            SetMatrixFinishAtk(defense_fire_unit);
            // Same rule, mirrored: the acting side's round is checked first, then the target
            // side's.
            CheckDefenseRound();
            CheckAttackRound();
            attack_first = true;
            defense_check_fleet = true;
        }

        tick_num += 1;
        return rst;
    }

    /// <summary>
    /// Looks the cell up by position in the grid of the unit's own side and sets the flag that
    /// CheckAttackRound and CheckDefenseRound read.
    /// </summary>
    private void SetMatrixFinishAtk(BattleMatrixData matrix_data)
    {
        if (matrix_data.Attack)
        {
            attack_data[matrix_data.PosX, matrix_data.PosY].FinishAtk = true;
        }
        else
        {
            defense_data[matrix_data.PosX, matrix_data.PosY].FinishAtk = true;
        }
    }

    /// <summary>
    /// Sums living soldiers per side. When either total is 0 the battle ends with 1 if the attacker
    /// still has troops and 2 otherwise, so a mutual wipe-out counts as a defender win. Otherwise
    /// the round limit decides.
    /// </summary>
    private bool IsBattleEnd()
    {
        bool rst = false;
        int attacker_num = 0;

        foreach (BattleMatrixData md in attack_data)
        {
            if (md != null && md.Num > 0)
            {
                attacker_num += md.Num;
            }
        }
        int defend_num = 0;
        foreach (BattleMatrixData md in defense_data)
        {
            if (md != null && md.Num > 0)
            {
                defend_num += md.Num;
            }
        }

        if (attacker_num == 0 || defend_num == 0)
        {
            rst = true;
            if (attacker_num > 0)
            {
                //攻方獲勝
                battle_rst = 1;
            }
            else
            {
                //防方獲勝
                battle_rst = 2;
            }
            return rst;
        }
        // Integer division: 40 and 39 rounds give 79 / 2 + 1 = 40, which is not over the limit; 40
        // and 40 give 41, which ends the battle for the defender.
        if ((attack_round + defense_round) / 2 + 1 > max_tick)
        {
            //防方獲勝
            battle_rst = 2;
            rst = true;
            return rst;
        }
        return rst;
    }

    /// <summary>
    /// Steps row by row from now_matrix: (r, c) goes to (r, c + 1), the end of a row goes to (r +
    /// 1, 0), and both the last cell and a (-1,-1) cursor go to (0,0). Empty cells are skipped by
    /// recursion, and after MAX_ROW * MAX_COLUMN tries it returns null. Example: from (0,2), with
    /// (1,0) empty and (1,1) alive, it returns (1,1). Living cells are chosen whether or not they
    /// have fired this round.
    /// </summary>
    private BattleMatrixData GetNextSoldierMatrix(BattleMatrixData now_matrix, BattleMatrixData[,] matrix_data)
    {
        FindNum += 1;
        if (FindNum > MAX_COLUMN * MAX_ROW)
        {
            return null;
        }
        int s_PosX = 0;
        int s_PosY = 0;
        BattleMatrixData rst = null;
        if (now_matrix.PosX >= 0 && now_matrix.PosY >= 0)
        {
            if (now_matrix.PosY < MAX_COLUMN - 1)
            {
                s_PosX = now_matrix.PosX;
                s_PosY = now_matrix.PosY + 1;
            }
            else if (now_matrix.PosX < MAX_ROW - 1)
            {
                //換到下一行第一位
                s_PosX = now_matrix.PosX + 1;
                s_PosY = 0;
            }
        }
        if (matrix_data[s_PosX, s_PosY] != null)
        {
            rst = matrix_data[s_PosX, s_PosY];
        }
        else
        {
            // A null cell is replaced by a blank object at that position so the walk can continue
            // from it.
            rst = new BattleMatrixData();
            rst.PosX = s_PosX;
            rst.PosY = s_PosY;
        }

        //無兵
        if (rst.Num == 0)
        {
            return GetNextSoldierMatrix(rst, matrix_data);
        }
        else
        {
            return rst;
        }
    }

    /// <summary>
    /// Acts only for the side whose flag the previous soldier action set. It tries the missile
    /// while that weapon is open, otherwise the artillery, and returns true when one fires. An open
    /// missile that fails its roll blocks the artillery roll for that turn. Both flags are cleared
    /// whenever nothing fires.
    /// </summary>
    public bool CheckFleetSupport()
    {
        if (attack_check_fleet)
        {
            if (attack_fleet_support.MissileOpen)
            {
                //魚雷開放
                if (random.Next(1, 100) <= attack_fleet_support.MissileRate)
                {
                    //觸發
                    atk_fleet_fire_unit.SoldierID = 16;
                    // The strike is a one-soldier unit at the position of the attacker's last
                    // firing cell. Its damage is Atk times 1 times the counter rate of ID 16
                    // against each target.
                    atk_fleet_fire_unit.Attack = true;
                    atk_fleet_fire_unit.Num = 1;
                    atk_fleet_fire_unit.PosX = attack_fire_unit.PosX;
                    atk_fleet_fire_unit.PosY = attack_fire_unit.PosY;
                    atk_fleet_fire_unit.Atk = attack_fleet_support.MissileAtk;
                    atk_fleet_fire_unit.Crit = attack_fleet_support.MissileCrit;
                    atk_fleet_fire_unit.Accurate = attack_fleet_support.MissileAccurate;

                    FleetAttack(atk_fleet_fire_unit, ref defense_data);
                    // Closing the weapon makes each fleet weapon fire at most once per battle.
                    attack_fleet_support.MissileOpen = false;
                    attack_check_fleet = false;
                    return true;
                }
            }
            else if (attack_fleet_support.ArtilleryOpen)
            {
                //大砲開放
                if (random.Next(1, 100) <= attack_fleet_support.ArtilleryRate)
                {
                    //觸發
                    atk_fleet_fire_unit.SoldierID = 17;
                    atk_fleet_fire_unit.Attack = true;
                    atk_fleet_fire_unit.Num = 1;
                    atk_fleet_fire_unit.PosX = attack_fire_unit.PosX;
                    atk_fleet_fire_unit.PosY = attack_fire_unit.PosY;
                    atk_fleet_fire_unit.Atk = attack_fleet_support.ArtilleryAtk;
                    atk_fleet_fire_unit.Crit = attack_fleet_support.ArtilleryCrit;
                    atk_fleet_fire_unit.Accurate = attack_fleet_support.ArtilleryAccurate;
                    FleetAttack(atk_fleet_fire_unit, ref defense_data);
                    attack_fleet_support.ArtilleryOpen = false;
                    attack_check_fleet = false;
                    return true;
                }
            }
        }
        else if (defense_check_fleet)
        {
            if (defense_fleet_support.MissileOpen)
            {
                //魚雷開放
                if (random.Next(1, 100) <= defense_fleet_support.MissileRate)
                {
                    //觸發
                    def_fleet_fire_unit.SoldierID = 16;
                    def_fleet_fire_unit.Attack = false;
                    def_fleet_fire_unit.Num = 1;
                    def_fleet_fire_unit.PosX = defense_fire_unit.PosX;
                    def_fleet_fire_unit.PosY = defense_fire_unit.PosY;
                    def_fleet_fire_unit.Atk = defense_fleet_support.MissileAtk;
                    def_fleet_fire_unit.Crit = defense_fleet_support.MissileCrit;
                    def_fleet_fire_unit.Accurate = defense_fleet_support.MissileAccurate;

                    FleetAttack(def_fleet_fire_unit, ref attack_data);
                    defense_fleet_support.MissileOpen = false;
                    defense_check_fleet = false;
                    return true;
                }
            }
            else if (defense_fleet_support.ArtilleryOpen)
            {
                //大砲開放
                if (random.Next(1, 100) <= defense_fleet_support.ArtilleryRate)
                {
                    //觸發
                    def_fleet_fire_unit.SoldierID = 17;
                    def_fleet_fire_unit.Attack = false;
                    def_fleet_fire_unit.Num = 1;
                    def_fleet_fire_unit.PosX = defense_fire_unit.PosX;
                    def_fleet_fire_unit.PosY = defense_fire_unit.PosY;
                    def_fleet_fire_unit.Atk = defense_fleet_support.ArtilleryAtk;
                    def_fleet_fire_unit.Crit = defense_fleet_support.ArtilleryCrit;
                    def_fleet_fire_unit.Accurate = defense_fleet_support.ArtilleryAccurate;

                    FleetAttack(def_fleet_fire_unit, ref attack_data);
                    defense_fleet_support.ArtilleryOpen = false;
                    defense_check_fleet = false;
                    return true;
                }
            }
        }
        attack_check_fleet = false;
        defense_check_fleet = false;
        return false;
    }

    /// <summary>
    /// A round is complete when every cell with troops has FinishAtk set; dead or empty cells never
    /// hold it open. Completing a round increments the count and clears FinishAtk on all cells.
    /// Example: when both living cells have fired, attack_round goes from 0 to 1.
    /// </summary>
    public void CheckAttackRound()
    {
        bool new_round = true;
        foreach (BattleMatrixData m_data in attack_data)
        {
            if (m_data.Num != 0 && m_data.FinishAtk == false)
            {
                new_round = false;
            }
        }

        if (new_round)
        {
            attack_round += 1;
            AttackRound = attack_round;
            //attack轉下一輪時設定b為未攻擊過
            for (int i = 0; i < BattleLogicManager.MAX_ROW; i++)
            {
                for (int j = 0; j < BattleLogicManager.MAX_COLUMN; j++)
                {
                    attack_data[i, j].FinishAtk = false;
                }
            }

        }
    }

    /// <summary>
    /// Mirror of CheckAttackRound for the defender grid.
    /// </summary>
    public void CheckDefenseRound()
    {
        bool new_round = true;
        foreach (BattleMatrixData m_data in defense_data)
        {
            if (m_data.Num != 0 && m_data.FinishAtk == false)
            {
                new_round = false;
            }
        }

        if (new_round)
        {
            defense_round += 1;
            DefenseRound = defense_round;
            //defense轉下一輪時設定為未攻擊過
            for (int i = 0; i < BattleLogicManager.MAX_ROW; i++)
            {
                for (int j = 0; j < BattleLogicManager.MAX_COLUMN; j++)
                {
                    defense_data[i, j].FinishAtk = false;
                }
            }
        }
    }

    /// <summary>
    /// Picks a single target: the first living cell in the attacker's own column, row 0 before row
    /// 1. If that column is empty, it takes the first living cell of the other columns, scanning
    /// from column 0 upward. Example: a swordsman in column 1 facing an empty column 1 hits column
    /// 0 first, else column 2.
    /// </summary>
    private void SwordsManAttack(BattleMatrixData attack_matrix, ref BattleMatrixData[,] matrix_data)
    {
        List<BattleMatrixData> attack_list = new List<BattleMatrixData>();
        int attack_ver_location = attack_matrix.PosY;
        //先找戰線2
        for (int i = 0; i < MAX_ROW && attack_list.Count == 0; i++)
        {
            if (matrix_data[i, attack_ver_location].Num > 0)
            {
                attack_list.Add(matrix_data[i, attack_ver_location]);
                break;
            }
        }

        for (int i = 0; i < MAX_COLUMN && attack_list.Count == 0; i++)
        {
            if (i != attack_matrix.PosY)
            {
                for (int j = 0; j < MAX_ROW && attack_list.Count == 0; j++)
                {
                    if (matrix_data[j, i].Num > 0)
                    {
                        attack_list.Add(matrix_data[j, i]);
                        break;
                    }
                }
            }
        }

        //計算傷害
        BattleTickData attack_result = AttackResult(attack_matrix, attack_list);

        attack_list.Clear();
        RefreshMatrixData(attack_result, ref matrix_data);

        if (ShowAnimationCallBack != null)
        {
            ShowAnimationCallBack(attack_result);
        }
    }

    /// <summary>
    /// Picks up to one target per column, the first living cell in each column (row 0 before row
    /// 1), so an archer can hit up to MAX_COLUMN cells.
    /// </summary>
    private void ArcherAttack(BattleMatrixData attack_matrix, ref BattleMatrixData[,] matrix_data)
    {
        List<BattleMatrixData> attack_list = new List<BattleMatrixData>();
        //攻擊直的一排
        for (int i = 0; i < MAX_COLUMN; i++)
        {
            for (int j = 0; j < MAX_ROW; j++)
            {
                if (matrix_data[j, i].Num > 0)
                {
                    attack_list.Add(matrix_data[j, i]);
                    break;
                }
            }
        }
        //計算傷害
        BattleTickData attack_result = AttackResult(attack_matrix, attack_list);

        RefreshMatrixData(attack_result, ref matrix_data);

        if (ShowAnimationCallBack != null)
        {
            ShowAnimationCallBack(attack_result);
        }
    }

    /// <summary>
    /// Hits every living cell in its own column, both rows. If that column is empty, it hits every
    /// living cell of the lowest-numbered column that has any.
    /// </summary>
    private void CavalryAttack(BattleMatrixData attack_matrix, ref BattleMatrixData[,] matrix_data)
    {
        List<BattleMatrixData> attack_list = new List<BattleMatrixData>();
        int attack_ver_location = attack_matrix.PosY;

        //先攻擊橫的1排
        for (int i = 0; i < MAX_ROW; i++)
        {
            if (matrix_data[i, attack_ver_location].Num > 0)
            {
                attack_list.Add(matrix_data[i, attack_ver_location]);
            }
        }
        if (attack_list.Count == 0)
        {
            for (int i = 0; i < MAX_COLUMN; i++)
            {
                if (attack_list.Count > 0)
                {
                    break;
                }
                for (int j = 0; j < MAX_ROW; j++)
                {
                    if (matrix_data[j, i].Num > 0)
                    {
                        attack_list.Add(matrix_data[j, i]);
                    }
                }
            }
        }

        //計算傷害
        BattleTickData attack_result = AttackResult(attack_matrix, attack_list);
        RefreshMatrixData(attack_result, ref matrix_data);

        if (ShowAnimationCallBack != null)
        {
            ShowAnimationCallBack(attack_result);
        }
    }

    /// <summary>
    /// Hits every living cell of the enemy grid.
    /// </summary>
    private void CatapultAttack(BattleMatrixData attack_matrix, ref BattleMatrixData[,] matrix_data)
    {
        List<BattleMatrixData> attack_list = new List<BattleMatrixData>();

        //尋找攻擊目標直的攻擊
        for (int i = 0; i < MAX_COLUMN; i++)
        {
            for (int j = 0; j < MAX_ROW; j++)
            {
                if (matrix_data[j, i].Num > 0)
                {
                    attack_list.Add(matrix_data[j, i]);
                }
            }
        }

        //計算傷害
        BattleTickData attack_result = AttackResult(attack_matrix, attack_list);
        RefreshMatrixData(attack_result, ref matrix_data);
        if (ShowAnimationCallBack != null)
        {
            ShowAnimationCallBack(attack_result);
        }
    }

    /// <summary>
    /// Targets the same cells as a catapult. The caller builds the unit, and neither FinishAtk nor
    /// the round counts change here.
    /// </summary>
    private void FleetAttack(BattleMatrixData attack_matrix, ref BattleMatrixData[,] matrix_data)
    {
        List<BattleMatrixData> attack_list = new List<BattleMatrixData>();

        for (int i = 0; i < MAX_COLUMN; i++)
        {
            for (int j = 0; j < MAX_ROW; j++)
            {
                if (matrix_data[j, i].Num > 0)
                {
                    attack_list.Add(matrix_data[j, i]);
                }
            }
        }

        //計算傷害
        BattleTickData attack_result = AttackResult(attack_matrix, attack_list);
        RefreshMatrixData(attack_result, ref matrix_data);
        if (ShowAnimationCallBack != null)
        {
            ShowAnimationCallBack(attack_result);
        }
    }

    /// <summary>
    /// Resolves the attack against each target independently, always using the attacker's Num from
    /// before this strike. For each target it draws a hit roll and, only on a hit, a crit roll. It
    /// writes carried damage straight onto the target's Hurt but leaves Num for RefreshMatrixData.
    /// </summary>
    private BattleTickData AttackResult(BattleMatrixData attacker, List<BattleMatrixData> defender_list)
    {
        BattleTickData rst = new BattleTickData();
        List<BattleResultData> list = new List<BattleResultData>();
        for (int i = 0; i < defender_list.Count; i++)
        {
            BattleMatrixData defender = defender_list[i];
            BattleResultData d_r = new BattleResultData();
            d_r.Attack = defender.Attack;
            d_r.SoldierID = defender.SoldierID;
            d_r.PosX = defender.PosX;
            d_r.PosY = defender.PosY;
            d_r.SoldierLevel = defender.SoldierLevel;
            // Hit chance example: Accurate 10 against Avoid 30 gives 80, so rolls up to 80 hit.
            int accurate = attacker.Accurate - defender.Avoid + 100;
            int rate = this.random.Next(1, 100);
            if (rate <= accurate)
            {
                //不會Miss
                d_r.Miss = false;
                // Crit chance never goes below 0; Crit 20 against Resistance 25 gives 0.
                int crit_rate = attacker.Crit - defender.Resistance;
                crit_rate = crit_rate < 0 ? 0 : crit_rate;
                // Example: Atk 10, Num 5 and a counter rate of 1.5 give 75 before a crit doubles
                // it.
                float crit_atk = attacker.Atk * attacker.Num;
                crit_atk *= GetCounterRate(attacker.SoldierID, defender.SoldierID);
                //有沒有爆擊
                if (random.Next(1, 100) <= crit_rate)
                {
                    crit_atk *= 2;
                    d_r.Crit = true;
                }
                else
                {
                    d_r.Crit = false;
                }
                // Reported damage is rounded up, while the kill calculation keeps the exact float.
                d_r.Hurt = (int)Math.Ceiling(crit_atk);
                // Damage left over from earlier hits on this cell is added, so partial damage
                // accumulates across attacks.
                crit_atk += defender.Hurt;

                // Def is the damage that removes one soldier. Example: 75 plus 4 carried is 79;
                // with Def 20 that kills 3 and leaves 19 carried on the cell.
                float one_hurt = defender.Def;
                int kill_num = (int)(Math.Floor(crit_atk / one_hurt));
                defender.Hurt = crit_atk - kill_num * one_hurt;
                // Kills are capped at the living count: 3 kills against 2 soldiers leaves 0, while
                // the remainder still stays on Hurt.
                kill_num = kill_num > defender.Num ? defender.Num : kill_num;
                d_r.Num = defender.Num - kill_num;
                d_r.LastHurt = defender.Hurt;
            }
            else
            {
                //Miss
                d_r.Miss = true;
                d_r.Crit = false;
                d_r.Hurt = 0;
                d_r.Num = defender.Num;
                d_r.LastHurt = defender.Hurt;
            }


            list.Add(d_r);
        }
        rst.AttackData = attacker;
        rst.DefenseData = list.ToArray();
        return rst;
    }

    /// <summary>
    /// Applies each result to the cell at its position, setting the new living count and the damage
    /// carried.
    /// </summary>
    private void RefreshMatrixData(BattleTickData battle_result, ref BattleMatrixData[,] matrix_data)
    {
        for (int i = 0; i < battle_result.DefenseData.Length; i++)
        {
            BattleResultData br = battle_result.DefenseData[i];
            matrix_data[br.PosX, br.PosY].Num = br.Num;
            matrix_data[br.PosX, br.PosY].Hurt = br.LastHurt;
        }
    }

    /// <summary>
    /// The first entry matching both soldier IDs wins; with no match the rate is 1, so damage is
    /// unchanged.
    /// </summary>
    public float GetCounterRate(int attacker, int defender)
    {
        float rst = 1;
        for (int i = 0; i < CounterList.Count; i++)
        {
            SoldierCounterData sc = CounterList[i];
            if (sc.SoldierID1 == attacker && sc.CounterSoldierID2 == defender)
            {
                rst = sc.CounterRate3;
                break;
            }
        }
        return rst;
    }

    /// <summary>
    /// Writes each object's text followed by three tabs, all on one console line.
    /// </summary>
    public static void LogPrint(params object[] objs)
    {
        string text = string.Empty;

        for (int i = 0; i < objs.Length; i++)
        {
            text += objs[i].ToString() + "\t\t\t";
        }

        Console.WriteLine(text);
    }
}
