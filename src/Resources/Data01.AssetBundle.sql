-- The game's database, loaded by SqliteDatabase. Column names are the model property names;
-- enum columns hold the member name.
CREATE TABLE GameMap (ID TEXT, Chapter TEXT, UnLockIndex INTEGER, VictoryType TEXT, VictoryAmount INTEGER, Reward INTEGER,
	RecommendGun TEXT, DescriptionKey TEXT, ChatKey TEXT, VictoryDescKey TEXT, LoseDescKey TEXT);
INSERT INTO GameMap VALUES
('Map01', 'Chapter1', 1, 'TimeLimited', 10, 100, '', 'desc-Map01', 'chat-Map01', 'mission-time', 'lose-safehouse'),
('Map02', 'Chapter1', 2, 'KillZombiesCount', 3, 120, 'jjq06', 'desc-Map02', 'chat-Map02', 'mission-kill', 'lose-safehouse'),
('Map03', 'Chapter1', 6, 'ReachTargetPosition', 20, 150, '', 'desc-Map03', 'chat-Map03', 'mission-reach', 'lose-car'),
('Map04', 'Chapter1', 4, 'KillZombiesCount', 5, 180, 'cfq02', 'desc-Map04', 'chat-Map04', 'mission-kill', 'lose-safehouse'),
('Map05', 'Chapter1', 5, 'TimeLimited', 20, 200, '', 'desc-Map05', 'chat-Map05', 'mission-time', 'lose-safehouse'),
('Map06', 'Chapter1', 3, 'TimeLimited', 15, 150, '', 'desc-Map06', 'chat-Map06', 'mission-time', 'lose-safehouse'),
('Infinity01', 'Infinity', 1, 'Infinity', 0, 0, '', 'desc-Infinity01', 'chat-Infinity01', 'mission-infinity', 'lose-safehouse'),
('Infinity02', 'Infinity', 2, 'Infinity', 0, 0, 'hjt04', 'desc-Infinity02', 'chat-Infinity02', 'mission-infinity', 'lose-safehouse');

-- The waves of each level, read by GamingManager from the tables <level name>Wave and <level name>Spawn
-- (the level name is the map ID, or "toturial"). A wave lasts Duration seconds; each of its spawns, in
-- Index order, places EnemyCount enemies and waits Duration seconds.
CREATE TABLE toturialWave (WaveID INTEGER, Duration REAL, WaveDescription TEXT);
INSERT INTO toturialWave VALUES (1, 10, 'First zombies');
CREATE TABLE toturialSpawn (WaveID INTEGER, "Index" INTEGER, Duration REAL, EnemyName TEXT, EnemyCount INTEGER);
INSERT INTO toturialSpawn VALUES (1, 1, 1, 'Zombie01', 2);
CREATE TABLE Map01Wave (WaveID INTEGER, Duration REAL, WaveDescription TEXT);
INSERT INTO Map01Wave VALUES (1, 10, 'First zombies');
CREATE TABLE Map01Spawn (WaveID INTEGER, "Index" INTEGER, Duration REAL, EnemyName TEXT, EnemyCount INTEGER);
INSERT INTO Map01Spawn VALUES (1, 1, 1, 'Zombie01', 2);
CREATE TABLE Map02Wave (WaveID INTEGER, Duration REAL, WaveDescription TEXT);
INSERT INTO Map02Wave VALUES (1, 10, 'First zombies');
CREATE TABLE Map02Spawn (WaveID INTEGER, "Index" INTEGER, Duration REAL, EnemyName TEXT, EnemyCount INTEGER);
INSERT INTO Map02Spawn VALUES (1, 1, 1, 'Zombie01', 3);
CREATE TABLE Map03Wave (WaveID INTEGER, Duration REAL, WaveDescription TEXT);
INSERT INTO Map03Wave VALUES (1, 10, 'Road block'), (2, 10, 'At the exit');
CREATE TABLE Map03Spawn (WaveID INTEGER, "Index" INTEGER, Duration REAL, EnemyName TEXT, EnemyCount INTEGER);
INSERT INTO Map03Spawn VALUES (1, 1, 1, 'Zombie01', 2), (2, 1, 1, 'Zombie02', 2);
CREATE TABLE Map04Wave (WaveID INTEGER, Duration REAL, WaveDescription TEXT);
INSERT INTO Map04Wave VALUES (1, 10, 'First zombies'), (2, 10, 'Runners');
CREATE TABLE Map04Spawn (WaveID INTEGER, "Index" INTEGER, Duration REAL, EnemyName TEXT, EnemyCount INTEGER);
INSERT INTO Map04Spawn VALUES (1, 1, 1, 'Zombie01', 3), (2, 1, 1, 'Zombie02', 2);
CREATE TABLE Map05Wave (WaveID INTEGER, Duration REAL, WaveDescription TEXT);
INSERT INTO Map05Wave VALUES (1, 10, 'First zombies'), (2, 10, 'A survivor');
CREATE TABLE Map05Spawn (WaveID INTEGER, "Index" INTEGER, Duration REAL, EnemyName TEXT, EnemyCount INTEGER);
INSERT INTO Map05Spawn VALUES (1, 1, 1, 'Zombie01', 2), (2, 1, 1, 'Survivor01', 1), (2, 2, 1, 'Zombie02', 2);
CREATE TABLE Map06Wave (WaveID INTEGER, Duration REAL, WaveDescription TEXT);
INSERT INTO Map06Wave VALUES (1, 10, 'First zombies'), (2, 10, 'Runners');
CREATE TABLE Map06Spawn (WaveID INTEGER, "Index" INTEGER, Duration REAL, EnemyName TEXT, EnemyCount INTEGER);
INSERT INTO Map06Spawn VALUES (1, 1, 1, 'Zombie01', 2), (2, 1, 1, 'Zombie02', 2);
CREATE TABLE Infinity01Wave (WaveID INTEGER, Duration REAL, WaveDescription TEXT);
INSERT INTO Infinity01Wave VALUES (1, 10, 'First zombies'), (2, 10, 'Runners');
CREATE TABLE Infinity01Spawn (WaveID INTEGER, "Index" INTEGER, Duration REAL, EnemyName TEXT, EnemyCount INTEGER);
INSERT INTO Infinity01Spawn VALUES (1, 1, 1, 'Zombie01', 3), (2, 1, 1, 'Zombie02', 3);
CREATE TABLE Infinity02Wave (WaveID INTEGER, Duration REAL, WaveDescription TEXT);
INSERT INTO Infinity02Wave VALUES (1, 10, 'First zombies'), (2, 10, 'Runners');
CREATE TABLE Infinity02Spawn (WaveID INTEGER, "Index" INTEGER, Duration REAL, EnemyName TEXT, EnemyCount INTEGER);
INSERT INTO Infinity02Spawn VALUES (1, 1, 1, 'Zombie01', 3), (2, 1, 1, 'Zombie02', 3);

-- Humanoids and the things that take damage, by BehaviorDamageHandler id. Only zombies have a
-- Zombie row; the defence building has no Move row. Sounds are names under Audios/, ";"-separated.
CREATE TABLE Move (id TEXT, MoveSpeed REAL, RotationSpeed REAL, DamageStunDuration REAL, MovingSound TEXT);
INSERT INTO Move VALUES
('Zombie01', 1.5, 150, 2, 'zombie_walk'),
('Zombie02', 3, 180, 1, 'zombie_walk'),
('Survivor01', 2, 150, 1, 'survivor_walk'),
('Car01', 3, 90, 0, 'car_engine');
CREATE TABLE Health (id TEXT, MaxHealth REAL, DeathSound TEXT, DamageSound TEXT);
INSERT INTO Health VALUES
('Zombie01', 100, 'zombie_die', 'zombie_hurt'),
('Zombie02', 60, 'zombie_die', 'zombie_hurt'),
('Survivor01', 50, 'survivor_die', 'survivor_hurt'),
('Car01', 500, 'car_explode', 'car_hit'),
('DefenceBuilding01', 1000, 'building_collapse', 'building_hit');
CREATE TABLE Zombie (id TEXT, DetectRadius REAL, FieldOfViewAngle REAL, AttackDamage REAL, AttackFrequency REAL,
	DeathRewardExp INTEGER, DeathRewardScore INTEGER, DeathRewardCoins INTEGER, AttackingSounds TEXT);
INSERT INTO Zombie VALUES
('Zombie01', 10, 150, 10, 1, 10, 10, 5, 'zombie_attack'),
('Zombie02', 12, 150, 8, 2, 15, 15, 8, 'zombie_attack');

-- Shop tables, named after ItemTypes and read in CashPrice order. Flags are "True"/"False" text.
CREATE TABLE Item (ID TEXT, CashPrice INTEGER, UnlockLevel INTEGER, Description TEXT);
INSERT INTO Item VALUES
('Xhp02', 100, 0, 'desc-Xhp02'),
('Xhp03', 150, 0, 'desc-Xhp03'),
('Xhp07', 200, 0, 'desc-Xhp07');
CREATE TABLE Tullet (ID TEXT, CashPrice INTEGER, UnlockLevel INTEGER, Damage REAL, FrequencyPerMin REAL, Range REAL,
	MaxLevel INTEGER, UpgradeParameter REAL, IsEquipedColumn TEXT, IsPurchasedColumn TEXT);
INSERT INTO Tullet VALUES
('pt01', 0, 0, 10, 120, 30, 10, 0, 'True', 'True'),
('pt02', 300, 1, 25, 90, 40, 10, 5, 'False', 'False');
CREATE TABLE SniperRifle (ID TEXT, CashPrice INTEGER, UnlockLevel INTEGER, Damage REAL, FrequencyPerMin REAL, Range REAL,
	MaxLevel INTEGER, UpgradeParameter REAL, IsEquipedColumn TEXT, IsPurchasedColumn TEXT,
	MaxAmmo INTEGER, ReloadDuration REAL, AOE REAL, Scope1 TEXT, Scope2 TEXT, TrialAbleColumn TEXT);
INSERT INTO SniperRifle VALUES
('jjq01', 0, 0, 50, 40, 200, 10, 0, 'True', 'True', 5, 2, 0, '2', '', 'False'),
('jjq03', 80, 0, 80, 45, 200, 10, 2, 'False', 'False', 5, 2, 0, '2', '4', 'False'),
('jjq06', 2000, 2, 150, 50, 250, 10, 5, 'False', 'False', 5, 2.5, 0, '2', '4', 'True'),
('jjq08', 5000, 3, 200, 50, 300, 10, 8, 'False', 'False', 5, 2.5, 0, '2', '6', 'False');
CREATE TABLE SecondaryGun AS SELECT * FROM SniperRifle WHERE 0;
INSERT INTO SecondaryGun VALUES
('sq01', 0, 0, 15, 300, 50, 10, 0, 'True', 'True', 12, 1.5, 0, '', '', 'False'),
('cfq01', 60, 0, 12, 600, 50, 10, 1, 'False', 'False', 30, 2, 0, '', '', 'False'),
('cfq02', 400, 0, 14, 700, 50, 10, 2, 'False', 'False', 30, 2, 0, '', '', 'True'),
('cfq03', 450, 1, 18, 650, 60, 10, 3, 'False', 'False', 30, 2, 0, '', '', 'False'),
('bq07', 3000, 0, 25, 600, 80, 10, 6, 'False', 'False', 100, 4, 0, '', '', 'False');
CREATE TABLE RPG AS SELECT * FROM SniperRifle WHERE 0;
INSERT INTO RPG VALUES
('hjt01', 0, 0, 200, 30, 150, 10, 0, 'True', 'True', 1, 3, 5, '', '', 'False'),
('hjt04', 4000, 2, 300, 60, 150, 10, 8, 'False', 'False', 4, 4, 6, '', '', 'False');
