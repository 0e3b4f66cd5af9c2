/*
 * Gathers the game's compile-time constants in one class: integer identifiers that the comments
 * group into level (GK), story, tutorial-step and effect ranges, a few timing and scale floats,
 * car and NPC counts, and string names. Every member is const, so the compiler copies each value
 * into the code that reads it. After a value changes, every assembly that uses it must be rebuilt.
 * Some identifiers share a value, as noted below.
 */
using UnityEngine;

// 常量 
public class Macro
{
    public const int GK_FIRST = 4010;
    public const int GK_FIRSTTURIAL = 4011;
    public const int GK_2 = 4013;
    public const int GK_TRYUSING_DRIVER = 4014;

    /// <summary>
    /// Evaluates to 4014, the same number as GK_TRYUSING_DRIVER, so code comparing against either
    /// constant matches the same level.
    /// </summary>
    public const int GK_2_END_TO_DRIVER = (GK_2 + 1);
    public const int GK_SIX_MAX_TO_MAIN_UI = 4017;
    public const int GK_9_MAX_TO_CAR_SHOP = 4019;

    public const int STORY_FIRSTTURIAL_0 = 6011;
    public const int STORY_GK_BEFORE_0 = 6021;

    public const int STORY_GK1_FORCE_DRIFT = 6024;
    public const int STORY_GK1_NONFORCE_DRIFT = 6025;


    public const int STORY_GK2_NONFORCE_DRIFT = 6036;

    public const int STORY_GK4_BEFORE_1 = 6061;

    public const int STORY_GK6_BEFORE_1 = 6072;

    public const int STORY_GK7_IN_1 = 6083;


    // Tutorial
    public const int GK_ACTION_FIRST_GUIDE_ADD_SPEED = 20006;
    public const int GK_ACTION_FIRST_GUIDE_DEC_SPEED = 20012;

    public const float SCALE_OVER_TAKE = 3.0f;
    
    public const int GK_ACTION_FIRST_GUIDE_END = 21581;
    public const int GK_ACTION_GETBUYCARMNEY = 21604;
    public const int GK_ACTION_BUYUSINGFREECARMNEY = 21605;
    public const int GK_ACTION_BUYTHECAR = 21606;
    public const int GK_ACTION_BUYUSINGFREECAREND = 21607;

    public const int GK_ACTION_GUIDESHIELDBEGIN = 21645;
    public const int GK_ACTION_GUIDESHIELDEND = 21647;
    public const float TIME_GUIDESHIELDEND = 6.0f;
    public const int ID_BUFF_SHILED = 1007;
    //武器升级
    public const int GK_ACTION_FREE_MONEY_FOR_WEAPON = 21755;
    public const int GK_ACTION_BACK_FOR_WEAPON_UPGRADE = 21759;
    //采购车引导结束后的回来 充钱以及选择
    public const int GK_ACTION_FREE_MONEY_FOR_ST = 21714;
    public const int GK_ACTION_BACK_STRENTHEN_FINISHED = 21720;

    //剧情引导七的设定step 6050 开始 工艺引导
    public const int GK_ACTION_FREE_MONEY_V = 15000;
    public const int GK_7_ACTION_STARTING = 21771;

    //大量金钱给钱    选车引导
    public const int GK_ACTION_FREE_TRY_NEW_CAR = 21778;

    //传送效果
    public const int GK_ACTION_CONSP_TRY_CAR_EFFECT = 21775;
    public const int EFFECT_PORTAL = 100113;

    //传送之后技师的传送对话
    public const int GK_ACTION_CONSP_TRY_CAR = 21776;
    public const int GK_ACTION_CONSP_BeForeTalk = 21773;

    //方向切换arrow
    public const int GK_ACTION_ARROW_RIGHT = 2036;
    /// <summary>
    /// Shares 2036 with GK_ACTION_ARROW_RIGHT; the left-arrow identifier follows at 2037.
    /// </summary>
    public const int GK_ACTION_UI_CARSWITCHARROWRIGHT = 2036;
    public const int GK_ACTION_UI_CARSWITCHARROWLEFT = 2037;

    ///买车剧情
    public const int DRIVERFREE = 1001;
    public const int DRIVERTRYUSING = 1002;


    public const int STORY_BEFORE_GK2 = 6034;

    public const int STORY_DRIVER_TECH_GK_TRYDRRIVER = 3009;

    public const int STORY_ACTION_SEND_DANQI = 20008;

    public const int STORY_ACTION_NOTE_MASS_RESERVE_NPC = 21644;

    public const int MAX_SPAWN_NPC = 5;
    public const int CUR_SPAWN_NPC = 4;

    /// <summary>
    /// CAR_DEFAULT_GAME and CAR_FREE_TO_TRY_USING both hold 7, while CAR_FREE_TO_GIVE holds 1;
    /// changing one of them does not move the others.
    /// </summary>
    public const int CAR_DEFAULT_GAME = 7;

    // 系统默认赠送玩家拥有的车型
    public const int CAR_FREE_TO_GIVE = 1;

    // 系统默认默认赠送玩家试用的车型
    public const int CAR_FREE_TO_TRY_USING = 7;

    public const int MINDEPTH = -100000;

    public const int LotteryMax = 7;
    public const float GoIntoUiMainTime = 0.8f;
    /// <summary>
    /// Each of these string constants holds exactly its own name, so the value matches the
    /// identifier that refers to it. Renaming the constant in code leaves the text unchanged, and
    /// editing the text gives a different string to any code that compares it or looks it up.
    /// </summary>
    public const string isHaveGottenFreeMoneyBuyTryCar = "isHaveGottenFreeMoneyBuyTryCar";
    public const string isHaveGottenFreeMoneyUpgradeCar = "isHaveGottenFreeMoneyUpgradeCar";
    /// <summary>
    /// Unlike its neighbours, this value does not repeat its name and ends in an underscore.
    /// </summary>
    public const string nameDisableStory = "DisableStory_";
    public const string isHaveGottenFreeMoneyEnhanceWeapon = "isHaveGottenFreeMoneyEnhanceWeapon";
    public const string isHaveRemoveTheTryUsingPlayer = "isHaveRemoveTheTryUsingPlayer";
    public const string NamePlayerCustomizeSave = "NamePlayerCustomizeSave";
    public const string FirstTimeGetSignRewardTime = "FirstTimeGetSignRewardTime";

    public const string RawDateTime = "2017-2-1";
}
