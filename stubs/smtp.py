# Stand-in for the company's SMTP server: Debian's aiosmtpd on localhost:2525, keeping every message in a
# Maildir, accepting any AUTH, and offering STARTTLS at TLS 1.0 (what Mono 6.8's SmtpClient speaks).
# Usage: python3 stubs/smtp.py MAILDIR CERT KEY
import ssl
import sys
import time

from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult

maildir, cert, key = sys.argv[1:4]
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.minimum_version = ssl.TLSVersion.TLSv1
context.set_ciphers("DEFAULT:@SECLEVEL=0")
context.load_cert_chain(cert, key)

controller = Controller(Mailbox(maildir), hostname="127.0.0.1", port=2525, tls_context=context,
                        authenticator=lambda *args: AuthResult(success=True), auth_require_tls=False)
controller.start()
while True:
    time.sleep(3600)
