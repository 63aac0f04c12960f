/*
 * Sub-result codes for character commands; only success, 0, is defined.
 */
namespace STCCMD
{
    enum CHAR_SUB_RST
    {
        TTY_CHARCMD_RST_OK = 0
    };
}
