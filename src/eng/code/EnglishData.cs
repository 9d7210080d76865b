using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using VQData;
using VQModel;

namespace BRARALOR.eng.code
{
    public class EnglishData
    {
        // Hàm trả về: True khi tồn tại username và password nếu không thì false
        public static bool ValidateUser(string username, string password)
        {
            bool isSuccess = false;
            username = Extension.Encrypt(username, true);
            password = Extension.Encrypt(password, true);
            UILayer<CoreModelDataContext> ui = new UILayer<CoreModelDataContext>();
            core_user u = ui.Get<core_user>(u1 => u1.username == username && u1.password.Equals(password) && u1.active.Equals(true));
            if (u != null)
            {
                isSuccess = true;
            }
            ui.Dispose();
            return isSuccess;
        }

        // Phương thức trả về tập hợp danh sách câu trả lời các question 
        public static List<Dictionary<string, string>> ViewAnswerDictionary(List<int> array_id)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> answerDic = new Dictionary<string, string>();

            using (EnglishModelDataContext edc = new EnglishModelDataContext())
            {
                // Lay ra tat ca cac cau hỏi có trong mảng id cau hỏi lưu trên server
                var query = edc.eng_questions.Where(q => array_id.Contains(q.question_id));
                foreach (eng_question q in query)
                {
                    // Thêm vào bảng tạm
                    // Bây giờ mình chỉ chấp nhận kiểu câu hỏi trả lời như sau: EX: "A=sánh; B=sắm ;C=sửa; D=sáng" tương ứng như là chuỗi bên DB: "a=sánh;b=sắm ;c=sửa;d=sáng"
                    // Nếu kiểu trả lời bình thường thì key của phương thức sẽ là giá trị câu trả lời(value)
                    answerDic.Add(q.question_id.ToString(), q.answer); // Key là question_id, value là answser của question mình lưu bên DB
                }
            }

            foreach (KeyValuePair<string, string> item in answerDic)
            {
                // tạo mới list tạm
                Dictionary<string, string> result = new Dictionary<string, string>();
                result.Add("question_id", item.Key);

                // Nếu kiểu câu trả lời trả theo kiểu LIKE, EX: "A=sánh; B=sắm; C=sửa; D=sáng" 
                if (item.Value.Contains("="))
                {
                    // array answer này mình mới tách ra bằng ";"
                    string[] array_answer = item.Value.Trim().ToLower().Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // Sau đó lặp qua array_answer này mình tách tiếp bằng  cách search chuỗi con = trong cụm 0 <vì có thể kh gõ khoảng trẳng sách sánh chuỗi con lunhs hay rồi>
                    foreach (string s in array_answer)
                    {
                        // This splits on the first "=" only, so "a=1=2" gives key "a" and value
                        // "1=2".
                        string tempt = s.Trim().ToLower().ToString();
                        // A segment without "=", such as a blank one after the last ";", holds no answer.
                        if (tempt.IndexOf("=") < 0) continue;
                        // Khi tách mình bắt đầu tách ra 2 VP key và value > vẫn trong result
                        // Tìm đến subString từ vị trí 0 đến vị trí subString thứ i>> nếu gặp =
                        string key = tempt.Substring(0, tempt.IndexOf("=")).Trim();
                        // Bây giờ tìm đến value từ vị trí gặp = trònng tempt tới hết là xong.. trim dọn rác
                        string value = tempt.Substring(tempt.IndexOf("=") + 1).Trim();
                        // For a repeated letter, the first value wins.
                        if (!result.ContainsKey(key))
                            result.Add(key, value);
                    }
                    list.Add(result); // Thê record vào ds news nụa là xong nà tiếp tục lặp
                }
                else // Khi câu trả lời kbt kiểu number hay normal text
                {
                    // array answer này mình mới tách ra bằng ";"
                    string[] array_answer = item.Value.Trim().ToLower().Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // Each answer is its own key, so the marking can look an answer up directly by
                    // the value typed.
                    Array.ForEach(array_answer, a => result[a] = a);
                    list.Add(result); // Thê record vào ds news nụa là xong nà tiếp tục lặp
                }
            }

            return list;
        }
    }
}
