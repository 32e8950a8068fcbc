/*
 * Exports a matching-result table to Excel. doCreate builds a query on a table named from
 * kdbActive保険者番号 and the id of mmActive団体. xCreateSheet adds a sheet with a header line in A1 and
 * the query result from A2, then merges the header and fits the column widths. Both fields must be
 * set before doCreate, since mmActive団体 is dereferenced without a check.
 */
using mm50simple;
using kdbPlg疾病管理;
using System;
using System.Data;
using System.Linq;

namespace kdbPlg疾病管理 {
    public class mmHgEngKDB結合データ出力結果作成 {

        public string kdbActive保険者番号 = "";
        public mm団体 mmActive団体 = null;

        public void doCreate() {


            mmEngAdoExcel engExcel = new mmEngAdoExcel();
            // Excelを開く
            engExcel.doOpen();

            //突合情報出力
            string sql =
            @"
                select
                    [KDB_サロゲートキー] AS [KDB_ID],
                    [KDB_被保険者証記号],
                    [KDB_被保険者証番号],
                    case [KDB_性別] when 1 then '男' when 2 then '女' else '' end [KDB_性別],
                    [KDB_生年月日],
                    [KDB_氏名カナ],
                    [KDB_年度],
                    [MM_健診データ番号],
                    [MM_被保険者証記号],
                    [MM_被保険者証番号],
                    case [MM_性別] when 1 then '男' when 2 then '女' else '' end [MM_性別],
                    [MM_生年月日],
                    [MM_氏名カナ],
                    [MM_年度],
                    [備考]
                from 
                    {table}
                order by 
                    [KDB_被保険者証記号],
                    [KDB_被保険者証番号],
                    [KDB_性別],
                    [KDB_生年月日],
                    [KDB_氏名カナ],
                    [KDB_年度]
            ";

            // The table name is wrapped in brackets with any "]" doubled; for number "123456" and
            // id 7 it becomes [kdb_123456_d007_突合結果].
            sql = sql.Replace("{table}", "[" + string.Format("kdb_{0}_d{1:000}_突合結果", kdbActive保険者番号, mmActive団体.id).Replace("]", "]]") + "]");

            this.xCreateSheet(engExcel, "突合情報", sql);

            // Excelを表示する
            engExcel.doShow();
        }

        private void xCreateSheet(mmEngAdoExcel engExcel, string sheetTitle, string sqlData) {
            DataTable dt = null;
            engExcel.doAddSheet(sheetTitle);

            // シートにタイトルを記載する
            string sqlHeader = "select '保険者番号：{hokenid}、団体名：{dantainame}'";
            // Single quotes are doubled so the values stay inside the SQL string literal, whose
            // one-row result becomes the header at A1.
            sqlHeader = sqlHeader.Replace("{hokenid}", (kdbActive保険者番号 ?? "").Replace("'", "''"));
            sqlHeader = sqlHeader.Replace("{dantainame}", (mmActive団体.名称 ?? "").Replace("'", "''"));
            dt = mm40Database.doSqlQuery(sqlHeader);
            engExcel.doCopyDataTable(sheetTitle, "A1", dt, false);

            // 一時テーブルの中身を取り出す
            dt = mm40Database.doSqlQuery(sqlData);
            // Captions go to row 2 and data starts at row 3, below the header.
            engExcel.doCopyDataTable(sheetTitle, "A2", dt, true);

            // セルを結合する
            engExcel.doMergeCells(sheetTitle, dt);

            // 列幅を調整する
            engExcel.doAutoFit(sheetTitle);
        }



    }
}
