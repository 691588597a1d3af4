/*
 * Checks a fixed first argument, then sends the image file named by the third argument to Baidu's
 * general text recognition and prints each recognized line.
 */
using Baidu.Aip.Ocr;
using System;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.IO;

namespace scanner {
    class Program {
        static void Main(string[] args) {
            // Expects passcode, app ID and image path, in that order.
            if (args.Length < 3) {
                Console.WriteLine("参数有误");
                return;
            }
            if (!args[0].Equals("demo-passcode")) {
                Console.WriteLine("参数有误");
                return;
            }
            var APP_ID = args[1];
            var SECRET_KEY = "YOUR_SECRET_KEY";
            // Timeout is in milliseconds, here 30 seconds.
            var client = new Baidu.Aip.Ocr.Ocr(APP_ID, SECRET_KEY) { Timeout = 30000 };
            try {
                string path = args[2];
                var image = File.ReadAllBytes(path);
                // 识别文字
                var result = client.GeneralBasic(image, null);

                // Each element of words_result carries one recognized line under "words".
                var array = result["words_result"].ToArray();
                for (int i = 0; i < array.Length; i++) {
                    Console.WriteLine(array[i]["words"]);
                }
            } catch (Exception e) {
                // File, network and response errors all end here.
                Console.WriteLine("解析出错，出错原因：" + e.Message);
            }
        }
    }
}
