-- The main database (HMHelper.ConnectionString: preferences DataBase@Location under Data).
-- Columns as the program's SQL names them; INT columns come back as 32-bit integers, as Jet's Long.
-- Parts, colours and styles marked demo = 1 are the ones the trial lists.

CREATE TABLE part_items (part_item_id INT PRIMARY KEY, part_item_name TEXT, part_item_path TEXT, priority INT, shadow BOOLEAN);
CREATE TABLE parts (part_id INT PRIMARY KEY, part_item_id INT, part_file_name TEXT, demo BOOLEAN DEFAULT 0, comment TEXT);
CREATE TABLE parts_info (part_info_id INT PRIMARY KEY, part_id INT, user_parameter_value_id INT);
CREATE TABLE user_parameters (user_parameter_id INT PRIMARY KEY, user_parameter TEXT, user_profile_page_id INT, multi_choice BOOLEAN);
CREATE TABLE user_parameter_values (user_parameter_value_id INT PRIMARY KEY, user_parameter_id INT, value_name TEXT, value TEXT);
CREATE TABLE filters (filter_id INT PRIMARY KEY);
CREATE TABLE filter_parameters (filter_id INT, user_parameter_id INT);
CREATE TABLE filter_part_items (filter_id INT, part_item_id INT);
CREATE TABLE color_types (color_type_id INT PRIMARY KEY, color_type TEXT, description TEXT);
CREATE TABLE user_color_type_choices (user_parameter_value_id INT, color_type_id INT);
CREATE TABLE makeup_items (makeup_item_id INT PRIMARY KEY);
CREATE TABLE makeup_patterns (makeup_pattern_id INT PRIMARY KEY, makeup_pattern TEXT, makeup_item_id INT);
CREATE TABLE makeup_colors (makeup_color_id INT PRIMARY KEY, makeup_pattern_id INT, makeup_color TEXT, makeup_color_value TEXT, demo BOOLEAN DEFAULT 0);
CREATE TABLE makeup_color_type_choices (makeup_color_id INT, color_type_id INT);
CREATE TABLE custom_colors (id INT PRIMARY KEY, part_id INT, makeup_color_id INT, saturation INT, hue INT, brightness INT, contrast INT, red INT, green INT, blue INT, UseStandartColor BOOLEAN);
CREATE TABLE hairstyles (hairstyle_id INT PRIMARY KEY, hairstyle_name TEXT, hairstyle_preview TEXT, hairstyle_xml TEXT, demo BOOLEAN DEFAULT 0);
CREATE TABLE hairstyles_info (hairstyle_id INT, user_parameter_value_id INT);
CREATE TABLE hairstyle_color_type_choices (hairstyle_id INT, color_type_id INT);

-- Part categories (EpiTypes). An empty path takes HMFilePart's default folder (hair by gender).
INSERT INTO part_items VALUES (0, 'Undefined', 'Data\Parts', 1, 0);
INSERT INTO part_items VALUES (1, 'Hair', '', 3, 1);
INSERT INTO part_items VALUES (2, 'Accessory', 'Data\Parts\Access', 4, 0);
INSERT INTO part_items VALUES (3, 'Beard', 'Data\Parts\Beards', 2, 1);
INSERT INTO part_items VALUES (5, 'Glasses', 'Data\Parts\Glasses', 5, 0);
INSERT INTO part_items VALUES (7, 'Hat', 'Data\Parts\Hats', 6, 1);
INSERT INTO part_items VALUES (9, 'Eyelash', 'Data\Parts\EyeLash', 1, 0);
INSERT INTO part_items VALUES (12, 'Lens', 'Data\Parts\Lens', 1, 0);
INSERT INTO part_items VALUES (99, 'Style', '', 1, 0);

INSERT INTO parts VALUES (1, 1, 'LongWavy', 1, 'Long wavy hair');
INSERT INTO parts VALUES (2, 1, 'ShortCrop', 1, 'Short cropped hair');
INSERT INTO parts VALUES (3, 1, 'Bob', 0, 'Bob cut');
INSERT INTO parts VALUES (4, 3, 'FullBeard', 1, 'Full beard');
INSERT INTO parts VALUES (5, 5, 'RoundGlasses', 1, 'Round glasses');
INSERT INTO parts VALUES (6, 7, 'Cap', 1, 'Cap');
-- The eyelash parts that EyelashesSlider fits to the photo's eyes by their own eye contours.
INSERT INTO parts VALUES (7, 9, 'LeftLashes', 1, 'Lashes of the left eye');
INSERT INTO parts VALUES (8, 9, 'RightLashes', 1, 'Lashes of the right eye');

-- User-profile parameters: ids as UserParameter and the language file's ID attributes hold them.
-- Page 1: face type, page 2: colour type.
INSERT INTO user_parameters VALUES (1, 'Face form', 1, 0);
INSERT INTO user_parameters VALUES (3, 'Eyes form', 1, 0);
INSERT INTO user_parameters VALUES (4, 'Lips form', 1, 0);
INSERT INTO user_parameters VALUES (7, 'Hair type', 1, 1);
INSERT INTO user_parameters VALUES (12, 'Skin color', 2, 0);
INSERT INTO user_parameters VALUES (13, 'Eyes color', 2, 0);
INSERT INTO user_parameters VALUES (14, 'Hair color', 2, 0);
INSERT INTO user_parameters VALUES (15, 'Lips color', 2, 0);
INSERT INTO user_parameters VALUES (17, 'Sunburn type', 2, 0);
INSERT INTO user_parameters VALUES (19, 'Style', 0, 0);
INSERT INTO user_parameters VALUES (25, 'Gender', 0, 0);

INSERT INTO user_parameter_values VALUES (11, 1, 'Oval', NULL);
INSERT INTO user_parameter_values VALUES (12, 1, 'Round', NULL);
INSERT INTO user_parameter_values VALUES (13, 1, 'Square', NULL);
INSERT INTO user_parameter_values VALUES (31, 3, 'Almond', NULL);
INSERT INTO user_parameter_values VALUES (32, 3, 'Round', NULL);
INSERT INTO user_parameter_values VALUES (41, 4, 'Thin', NULL);
INSERT INTO user_parameter_values VALUES (42, 4, 'Full', NULL);
INSERT INTO user_parameter_values VALUES (71, 7, 'Straight', NULL);
INSERT INTO user_parameter_values VALUES (72, 7, 'Wavy', NULL);
INSERT INTO user_parameter_values VALUES (121, 12, 'Light', '240;210;190');
INSERT INTO user_parameter_values VALUES (122, 12, 'Dark', '120;80;60');
INSERT INTO user_parameter_values VALUES (131, 13, 'Blue', '60;90;160');
INSERT INTO user_parameter_values VALUES (132, 13, 'Brown', '100;60;30');
INSERT INTO user_parameter_values VALUES (141, 14, 'Blond', '220;190;120');
INSERT INTO user_parameter_values VALUES (142, 14, 'Black', '30;20;20');
INSERT INTO user_parameter_values VALUES (151, 15, 'Pink', '200;110;120');
INSERT INTO user_parameter_values VALUES (152, 15, 'Red', '170;40;50');
INSERT INTO user_parameter_values VALUES (171, 17, 'Burns', NULL);
INSERT INTO user_parameter_values VALUES (172, 17, 'Tans', NULL);
INSERT INTO user_parameter_values VALUES (191, 19, 'Long', NULL);
INSERT INTO user_parameter_values VALUES (192, 19, 'Short', NULL);
INSERT INTO user_parameter_values VALUES (251, 25, 'Female', NULL);
INSERT INTO user_parameter_values VALUES (252, 25, 'Male', NULL);
INSERT INTO user_parameter_values VALUES (253, 25, 'Child', NULL);

INSERT INTO parts_info VALUES (1, 1, 251);
INSERT INTO parts_info VALUES (2, 1, 72);
INSERT INTO parts_info VALUES (3, 1, 11);
INSERT INTO parts_info VALUES (4, 2, 252);
INSERT INTO parts_info VALUES (5, 2, 71);
INSERT INTO parts_info VALUES (6, 3, 251);
INSERT INTO parts_info VALUES (7, 3, 71);
INSERT INTO parts_info VALUES (8, 4, 252);
INSERT INTO parts_info VALUES (9, 5, 251);
INSERT INTO parts_info VALUES (10, 5, 252);
INSERT INTO parts_info VALUES (11, 6, 252);
INSERT INTO parts_info VALUES (12, 7, 251);
INSERT INTO parts_info VALUES (13, 8, 251);

-- Filters: ids as the language file's hmwff* ID attributes hold them; 8 is the styles filter.
INSERT INTO filters VALUES (1);
INSERT INTO filters VALUES (2);
INSERT INTO filters VALUES (3);
INSERT INTO filters VALUES (4);
INSERT INTO filters VALUES (5);
INSERT INTO filters VALUES (6);
INSERT INTO filters VALUES (7);
INSERT INTO filters VALUES (8);
INSERT INTO filter_part_items VALUES (1, 1);
INSERT INTO filter_part_items VALUES (2, 1);
INSERT INTO filter_part_items VALUES (2, 3);
INSERT INTO filter_part_items VALUES (3, 1);
INSERT INTO filter_part_items VALUES (4, 5);
INSERT INTO filter_part_items VALUES (5, 2);
INSERT INTO filter_part_items VALUES (6, 7);
INSERT INTO filter_part_items VALUES (7, 12);
INSERT INTO filter_part_items VALUES (8, 99);
INSERT INTO filter_parameters VALUES (1, 7);
INSERT INTO filter_parameters VALUES (1, 1);
INSERT INTO filter_parameters VALUES (2, 7);
INSERT INTO filter_parameters VALUES (3, 7);
INSERT INTO filter_parameters VALUES (4, 1);
INSERT INTO filter_parameters VALUES (8, 19);
INSERT INTO filter_parameters VALUES (8, 25);

INSERT INTO color_types VALUES (1, 'Spring', 'Warm and light');
INSERT INTO color_types VALUES (2, 'Summer', 'Cool and light');
INSERT INTO color_types VALUES (3, 'Autumn', 'Warm and deep');
INSERT INTO color_types VALUES (4, 'Winter', 'Cool and deep');
INSERT INTO user_color_type_choices VALUES (121, 1);
INSERT INTO user_color_type_choices VALUES (121, 2);
INSERT INTO user_color_type_choices VALUES (122, 3);
INSERT INTO user_color_type_choices VALUES (122, 4);
INSERT INTO user_color_type_choices VALUES (141, 1);
INSERT INTO user_color_type_choices VALUES (142, 4);
INSERT INTO user_color_type_choices VALUES (131, 2);
INSERT INTO user_color_type_choices VALUES (132, 3);
INSERT INTO user_color_type_choices VALUES (151, 1);
INSERT INTO user_color_type_choices VALUES (152, 4);

-- Make-up items are Makeup.ToDB's ids: 1 skin, 2 rouge, 3 lips, 4 lips outline, 5 eyebrow,
-- 6 eye shade, 7 eyeliner, 8 eyelash, 9 hair colour.
INSERT INTO makeup_items VALUES (0);
INSERT INTO makeup_items VALUES (1);
INSERT INTO makeup_items VALUES (2);
INSERT INTO makeup_items VALUES (3);
INSERT INTO makeup_items VALUES (4);
INSERT INTO makeup_items VALUES (5);
INSERT INTO makeup_items VALUES (6);
INSERT INTO makeup_items VALUES (7);
INSERT INTO makeup_items VALUES (8);
INSERT INTO makeup_items VALUES (9);
INSERT INTO makeup_patterns VALUES (1, 'Foundation', 1);
INSERT INTO makeup_patterns VALUES (2, 'Blush', 2);
INSERT INTO makeup_patterns VALUES (3, 'Lipstick', 3);
INSERT INTO makeup_patterns VALUES (4, 'Lip liner', 4);
INSERT INTO makeup_patterns VALUES (5, 'Brows', 5);
INSERT INTO makeup_patterns VALUES (6, 'Eye shadow', 6);
INSERT INTO makeup_patterns VALUES (7, 'Eyeliner', 7);
INSERT INTO makeup_patterns VALUES (8, 'Mascara', 8);
INSERT INTO makeup_patterns VALUES (9, 'Hair colours', 9);
INSERT INTO makeup_colors VALUES (1, 1, 'Ivory', '236;204;180', 1);
INSERT INTO makeup_colors VALUES (2, 1, 'Beige', '210;170;140', 1);
INSERT INTO makeup_colors VALUES (3, 2, 'Peach', '240;150;130', 1);
INSERT INTO makeup_colors VALUES (4, 2, 'Rose', '220;110;130', 1);
INSERT INTO makeup_colors VALUES (5, 3, 'Cherry', '180;20;50', 1);
INSERT INTO makeup_colors VALUES (6, 3, 'Nude', '200;130;120', 1);
INSERT INTO makeup_colors VALUES (7, 4, 'Berry', '140;30;60', 1);
INSERT INTO makeup_colors VALUES (8, 5, 'Brown', '90;60;40', 1);
INSERT INTO makeup_colors VALUES (9, 6, 'Smoke', '90;90;110', 1);
INSERT INTO makeup_colors VALUES (10, 6, 'Sea', '40;120;140', 1);
INSERT INTO makeup_colors VALUES (11, 7, 'Black', '20;20;20', 1);
INSERT INTO makeup_colors VALUES (12, 8, 'Black', '10;10;10', 1);
INSERT INTO makeup_colors VALUES (13, 9, 'Copper', '170;80;40', 1);
INSERT INTO makeup_colors VALUES (14, 9, 'Ash blond', '200;180;140', 1);
INSERT INTO makeup_colors VALUES (15, 9, 'Plum', '100;30;60', 0);
INSERT INTO makeup_colors VALUES (16, 2, 'Coral', '250;120;100', 0);
INSERT INTO makeup_colors VALUES (17, 8, 'Brown', '90;50;20', 1);
INSERT INTO makeup_color_type_choices VALUES (1, 1);
INSERT INTO makeup_color_type_choices VALUES (2, 3);
INSERT INTO makeup_color_type_choices VALUES (3, 1);
INSERT INTO makeup_color_type_choices VALUES (5, 4);
INSERT INTO makeup_color_type_choices VALUES (6, 2);
INSERT INTO makeup_color_type_choices VALUES (9, 4);
INSERT INTO makeup_color_type_choices VALUES (10, 2);
INSERT INTO makeup_color_type_choices VALUES (13, 3);
INSERT INTO makeup_color_type_choices VALUES (14, 1);
INSERT INTO makeup_color_type_choices VALUES (14, 2);
INSERT INTO custom_colors VALUES (1, 1, 13, 10, 0, 0, 100, 20, -10, -20, 0);

-- One ready-made hairstyle: the HairStyle XML that WorkArea.LoadHairStyle reads.
INSERT INTO hairstyles VALUES (1, 'Long waves', 'LongWaves.png', '<HairStyle><PartCollection><Part ShiftRed="20">HairsFemale\LongWavy.hmp</Part></PartCollection><MakeupCollection></MakeupCollection></HairStyle>', 1);
INSERT INTO hairstyles_info VALUES (1, 191);
INSERT INTO hairstyles_info VALUES (1, 251);
INSERT INTO hairstyle_color_type_choices VALUES (1, 1);
