/*
 * Game-wide enumerations: entity kinds, gift and item-skill identifiers, saved-preference keys,
 * and the payment SDK choice.
 */
using UnityEngine;

public enum EnitityType
{
    ENITITY_TYPE_NULL = 0,
    ENITITY_TYPE_PLAYER,
    ENITITY_TYPE_BULLET,
    ENITITY_TYPE_SHOOT,
    ENITITY_TYPE_ITEM,
}

public enum GiftID
{
    /// <summary>
    /// GiftID starts at 100, with only Null defined.
    /// </summary>
    Null = 100,
}

public enum ItemSkillType
{
    scaleItem = 1,
    wudi,
    addBlood,
    stopShooot,
    redussShoot,
}

public enum PlayerPrefsString
{
    /// <summary>
    /// Members run 0 through 26 in declaration order, so inserting one shifts every later value.
    /// </summary>
    Skill1 = 0,
    Skill2,
    Skill3,
    Skill4,
    Skill5,
    Skill1Num,
    Skill2Num,
    Skill3Num,
    Skill4Num,
    Skill5Num,
    m_TopScores,
    playermoney,
    Life,
    ReBirth,
    firstTime,
    Day,
    month,
    Sound,
    Music,
    Garity,
    SdkType,
    TopLevel,
    StarList,
    DaySignData,
    LastFreeLotteryTime,
    Energy,
    LastAddEnergy,
}

public enum SDKType
{
    /// <summary>
    /// Starts at 1, so 0 is not a named value; main parses an integer from a remote config into
    /// this type.
    /// </summary>
    YIJIE = 1,
    GOOGLE_ANDROID_PAY,
    APP_STORE_PAY,
    ZHONGRUN,
    ZHONGRUN_NO_TIPS,
    MIGU,
}
