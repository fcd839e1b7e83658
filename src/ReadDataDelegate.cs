/*
 * Callback with no arguments, used to run ReadData and ReadError through Invoke.
 */
namespace プロジェクタ自動OFF
{
    internal delegate void ReadDataDelegate();
}
