namespace STCCMD
{
    /// <summary>
    /// A ranking row as RankItem keeps it; nothing reads its fields.
    /// </summary>
    public struct CharRankInfo
    {
    }
}
