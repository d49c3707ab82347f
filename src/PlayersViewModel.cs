/*
 * Loads one group's players from a comma-separated file under the application's base directory
 * into the list the view binds to. LoadFile builds a fresh list line by line and assigns Players
 * only after every line has parsed, so a failed load leaves the previous list in place, or null
 * before any success. Failures are reported by a message box plus a false return instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;

namespace TurnOver
{
    /// <summary>
    /// 1グループ分のプレイヤー。MainCtrlとMainDispのDataContextになる
    /// </summary>
    public class PlayersViewModel
    {
        /// <summary>
        /// ファイルの行順に並んだプレイヤー
        /// </summary>
        public List<Player> Players { get; private set; }

        /// <summary>
        /// グループファイル（data\group{番号+1}.csv、1行に「順位,名前,所属,学年」）を読み込む
        /// </summary>
        /// <param name="groupNo">グループ番号（0～4）</param>
        /// <returns>読み込めたときtrue</returns>
        public bool LoadFile(int groupNo)
        {
            // The group number is zero-based, so groupNo 4 reads data\group5.csv.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "group" + (groupNo + 1) + ".csv");
            if (!File.Exists(path))
            {
                ShowError(path + " が見つかりません");
                return false;
            }

            var players = new List<Player>();
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            for (int i = 0; i < lines.Length; i++)
            {
                string[] fields = lines[i].Split(',');
                int rank;
                // A blank line, a missing field or a field containing a comma gives a count other
                // than four and aborts the whole load.
                if (fields.Length != 4 || !int.TryParse(fields[0], out rank))
                {
                    ShowError(path + " の " + (i + 1) + " 行目が「順位,名前,所属,学年」の形ではありません");
                    return false;
                }

                players.Add(new Player { Rank = rank, DisplayName = fields[1], SchoolName = fields[2], Grade = fields[3] });
            }

            Players = players;
            return true;
        }

        /// <summary>
        /// エラーを表示する。LoadFileがWPFの型を名指ししないよう、別のメソッドにしている
        /// </summary>
        /// <param name="message">メッセージ</param>
        private static void ShowError(string message)
        {
            MessageBox.Show(message, "エラー", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
}
