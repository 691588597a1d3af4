# Stand-in for Baidu's OCR service: an HTTPS proxy on 127.0.0.1:8443 that reads images with tesseract.
import base64, json, ssl, subprocess
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

pem = 'stubs/cert.pem'
subprocess.run(f'openssl req -x509 -nodes -subj /CN=aip.baidubce.com -keyout {pem} -out {pem}'.split())
tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
tls.load_cert_chain(pem)

class Handler(BaseHTTPRequestHandler):
    def do_CONNECT(self):
        self.send_response(200)
        self.end_headers()
        self.request = tls.wrap_socket(self.request, server_side=True)
        self.setup()
        self.close_connection = False

    def do_POST(self):
        image = parse_qs(self.rfile.read(int(self.headers['Content-Length'])).decode())['image'][0]
        ocr = subprocess.run('tesseract stdin stdout -l chi_sim+eng'.split(), input=base64.b64decode(image), capture_output=True)
        lines = [line for line in ocr.stdout.decode().splitlines() if line.strip()]
        result = {'words_result': [{'words': line} for line in lines], 'words_result_num': len(lines)}
        self.send_response(200)
        self.end_headers()
        self.wfile.write(json.dumps(result if ocr.returncode == 0 else {'error_code': 216201, 'error_msg': 'image format error'}).encode())

ThreadingHTTPServer(('127.0.0.1', 8443), Handler).serve_forever()
