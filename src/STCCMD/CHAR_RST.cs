/*
 * Result codes for character commands; the values are explicit and skip 2 and 3.
 */
namespace STCCMD
{
    enum CHAR_RST
    {
        //最原始的获取一个角色的信息
        TTY_CHARCMD_GETCHARINFO_SMP_RST = 0,//CCharSmpData
        //登陆之后所有角色的信息
        TTY_CHARCMD_GETALLCHARINFO_SMP_RST = 1,
        //选择一个已有角色
        TTY_CHARCMD_SELECT_RST = 4,
    };
}
