/*
 * Three memory slots numbered from zero, so Memory1 is 0.
 */
namespace DS5000Main
{
    /// <summary>
    /// メモリ番号
    /// </summary>
    public enum MemoryNumber
    {
        Memory1 = 0,
        Memory2 = 1,
        Memory3 = 2,
    }
}
