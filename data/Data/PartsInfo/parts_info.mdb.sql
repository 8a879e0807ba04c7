-- The assistant's catalogue (<exe folder>\Data\PartsInfo\parts_info.mdb): part_id is an EpiTypes
-- value, subtype_id an EpiSubtypes value; the other ids are the assistant's combo indexes
-- (0 means any), style_id a bit mask of styles.
CREATE TABLE parts_info (file_name TEXT, part_id INT, subtype_id INT, type_id INT, size_id INT, option_id INT, color_id INT, style_id INT);
INSERT INTO parts_info VALUES ('LongWavy', 1, 1, 1, 2, 1, 1, 1);
INSERT INTO parts_info VALUES ('Bob', 1, 1, 2, 1, 1, 2, 2);
INSERT INTO parts_info VALUES ('ShortCrop', 1, 2, 1, 1, 1, 1, 1);
INSERT INTO parts_info VALUES ('FullBeard', 3, 2, 1, 2, 1, 1, 1);
INSERT INTO parts_info VALUES ('RoundGlasses', 5, 1, 1, 1, 1, 1, 1);
