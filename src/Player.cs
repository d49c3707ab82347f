namespace TurnOver
{
    /// <summary>
    /// グループファイルの1行にあたるプレイヤー
    /// </summary>
    public class Player
    {
        /// <summary>
        /// 名前
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// 所属
        /// </summary>
        public string SchoolName { get; set; }

        /// <summary>
        /// 学年
        /// </summary>
        public string Grade { get; set; }

        /// <summary>
        /// 順位
        /// </summary>
        public int Rank { get; set; }
    }
}
