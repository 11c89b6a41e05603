"""Stand-in for SQL Server, which no registry serves: sqlite3 behind the TDS that Mono's SqlClient speaks."""
import io, re, socketserver, sqlite3, struct, sys

database, procedures = sqlite3.connect(":memory:", check_same_thread=False), {}
for path in sys.argv[1:]:
    for batch in re.split(r"(?im)^GO\s*$", open(path).read()):
        procedure = re.match(r"\s*CREATE PROCEDURE (\w+).*?\bAS\b(.*)", batch, re.S | re.I)
        if procedure:
            procedures[procedure[1]] = procedure[2]
        else:
            database.executescript(batch)
COLLATION, DONE = bytes.fromhex("0904d00034"), b"\xfd" + bytes(12)
ANSWERS = {18: bytes.fromhex("0100060001ff02"), 16: bytes.fromhex("ad0a0001740000040000000000e308000705") + COLLATION + b"\0" + DONE}

def nvarchar(value):
    data = str(value).encode("utf-16-le")
    return b"\xff\xff" if value is None else struct.pack("<H", len(data)) + data

def call(message):
    data = io.BytesIO(message)
    read = lambda size: int.from_bytes(data.read(size), "little")
    text = lambda length: data.read(2 * length).decode("utf-16-le")
    data.seek(read(4))
    procedure, flags, parameters = text(read(2)), read(2), {}
    while data.tell() < len(message):
        key, status = text(read(1))[1:], read(1)
        if read(1) == 0x26:
            size = data.read(2)[1]
            parameters[key] = int.from_bytes(data.read(size), "little", signed=True)
        else:
            collation, size = data.read(7), read(2)
            parameters[key] = text(size // 2)
    for statement in procedures[procedure].split(";"):
        cursor = database.execute(statement, parameters)
        if cursor.description:
            columns, rows = cursor.description, cursor.fetchall()
    reply = b"\x81" + struct.pack("<H", len(columns))
    for name, *details in columns:
        reply += bytes(4) + b"\1\0\xe7\x40\x1f" + COLLATION + bytes([len(name)]) + name.encode("utf-16-le")
    for row in rows:
        reply += b"\xd1" + b"".join(map(nvarchar, row))
    return reply + DONE

class Connection(socketserver.StreamRequestHandler):
    def handle(self):
        message = b""
        while header := self.rfile.read(8):
            message += self.rfile.read(int.from_bytes(header[2:4], "big") - 8)
            if header[1] & 1:
                reply, message = ANSWERS.get(header[0]) or call(message), b""
                self.wfile.write(struct.pack(">BBH4x", 4, 1, len(reply) + 8) + reply)

socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(("127.0.0.1", 1433), Connection).serve_forever()
