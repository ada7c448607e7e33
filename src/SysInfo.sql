-- Schema of the local database SysInfo.dll (SQLite), built next to Brasato.exe.
create table users(u_id text primary key, u_username text, u_pwd text, u_isSave text, u_isAuto text, u_time text);
create table nosql(k text primary key, v text);
