-- Schema of the local database SysInfo.dll (SQLite), built next to Brasato.exe.
create table users(u_id text primary key, u_username text, u_pwd text, u_isSave text, u_isAuto text, u_time text);
create table nosql(k text primary key, v text);
create table sort(s_id text primary key, s_name text, u_id text);
create table quanjing(q_id text, q_title text, q_thumbnail text, q_archive text, q_icon text, q_intro text, q_mob text, q_pc text, q_qrcode text, q_sharetitle text, q_version text, q_k text, u_id text, s_id text default '', q_time text, primary key(q_id, u_id));
-- V2 library: folders (id, name, type 图片|视频) and the scenes filed in them (path: scene folder).
create table v2list(id text primary key, name text, type text);
create table v2scene(id text primary key, list_id text, path text, type text);
