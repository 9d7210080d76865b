CREATE TABLE core_user (
    user_id INTEGER PRIMARY KEY,
    role_id INTEGER,
    username TEXT,
    password TEXT,
    email TEXT,
    startdate TEXT,
    options TEXT,
    isadmin BIT,
    active BIT
);

CREATE TABLE core_role (
    role_id INTEGER PRIMARY KEY,
    name TEXT,
    module TEXT
);

CREATE TABLE core_category (
    category_id INTEGER PRIMARY KEY,
    parent INTEGER,
    title TEXT,
    options TEXT,
    active BIT,
    ismenu BIT,
    ishome BIT,
    orderby INTEGER,
    metadescription TEXT,
    metakeyword TEXT
);

CREATE TABLE core_new (
    news_id INTEGER PRIMARY KEY,
    category_id INTEGER,
    category TEXT,
    tag TEXT,
    relation TEXT,
    title TEXT,
    description TEXT,
    contents TEXT,
    author TEXT,
    metakeyword TEXT,
    metadescription TEXT,
    images TEXT,
    files TEXT,
    createdate TEXT,
    publishdate TEXT,
    options TEXT,
    hit INTEGER,
    orderby INTEGER,
    ishot BIT,
    isspecial BIT,
    ishome BIT,
    active BIT
);

CREATE TABLE core_product (
    product_id INTEGER PRIMARY KEY,
    category_id INTEGER,
    category TEXT,
    tag TEXT,
    relation TEXT,
    title TEXT,
    description TEXT,
    contents TEXT,
    images TEXT,
    options TEXT,
    metadescription TEXT,
    metakeyword TEXT,
    prices TEXT,
    discounts TEXT,
    createdate TEXT,
    publishdate TEXT,
    hit INTEGER,
    orderby INTEGER,
    ishome BIT,
    ishot BIT,
    isspecial BIT,
    active BIT
);

CREATE TABLE core_introduction (
    introduction_id INTEGER PRIMARY KEY,
    category_id INTEGER,
    title TEXT,
    contents TEXT,
    "date" TEXT,
    metakeyword TEXT,
    metadescription TEXT,
    hit INTEGER,
    orderby INTEGER,
    ishome BIT,
    active BIT
);

CREATE TABLE core_tag (
    tag_id INTEGER PRIMARY KEY,
    keyword TEXT,
    options TEXT,
    hit INTEGER,
    active BIT
);

CREATE TABLE core_faq (
    faq_id INTEGER PRIMARY KEY,
    fullname TEXT,
    email TEXT,
    phone TEXT,
    address TEXT,
    question TEXT,
    answer TEXT,
    createdate TEXT,
    orderby INTEGER,
    reply BIT,
    active BIT
);

CREATE TABLE core_contact (
    contact_id INTEGER PRIMARY KEY,
    email TEXT,
    fullname TEXT,
    phone TEXT,
    address TEXT,
    contents TEXT,
    datecontact TEXT,
    datereply TEXT,
    comment TEXT,
    reply BIT,
    active BIT
);

CREATE TABLE core_advertisement (
    advertisement_id INTEGER PRIMARY KEY,
    url TEXT,
    images TEXT,
    width TEXT,
    height TEXT,
    active BIT,
    orderby INTEGER
);

CREATE TABLE eng_question (
    question_id INTEGER PRIMARY KEY,
    title TEXT,
    format TEXT NOT NULL,
    question TEXT,
    question2 TEXT,
    question3 TEXT,
    question4 TEXT,
    question5 TEXT,
    answer TEXT,
    answer2 TEXT,
    answer3 TEXT,
    answer4 TEXT,
    answer5 TEXT,
    description TEXT,
    images TEXT,
    files TEXT,
    media TEXT,
    "explain" TEXT,
    options TEXT,
    error BIT,
    active BIT
);

CREATE TABLE eng_test (
    test_id INTEGER PRIMARY KEY,
    course_id INTEGER,
    code TEXT,
    title TEXT,
    description TEXT,
    images TEXT,
    files TEXT,
    "time" TEXT,
    isrequest BIT,
    orderby INTEGER,
    active BIT,
    username TEXT,
    "date" TEXT,
    options TEXT
);

CREATE TABLE eng_part (
    part_id INTEGER PRIMARY KEY,
    test_id INTEGER NOT NULL REFERENCES eng_test(test_id),
    format TEXT NOT NULL,
    question_id TEXT,
    title TEXT,
    description TEXT,
    images TEXT,
    files TEXT,
    orderby INTEGER,
    ishome BIT,
    active BIT
);

CREATE TABLE eng_lecture (
    lecture_id INTEGER PRIMARY KEY,
    table_id INTEGER NOT NULL REFERENCES eng_table(table_id),
    question_id TEXT,
    format TEXT,
    code TEXT,
    title TEXT,
    description TEXT,
    english TEXT,
    vietnam TEXT,
    note TEXT,
    images TEXT,
    files TEXT,
    createdate TEXT,
    orderby INTEGER,
    hit INTEGER,
    ishot BIT,
    isspecial BIT,
    ishome BIT,
    active BIT
);

CREATE TABLE eng_table (
    table_id INTEGER PRIMARY KEY,
    course_id INTEGER NOT NULL REFERENCES eng_course(course_id),
    parent INTEGER,
    "level" TEXT NOT NULL,
    code TEXT,
    title TEXT,
    description TEXT,
    files TEXT,
    images TEXT,
    orderby INTEGER,
    hit INTEGER,
    isspecial BIT,
    ishome BIT,
    active BIT
);

CREATE TABLE eng_course (
    course_id INTEGER PRIMARY KEY,
    title TEXT,
    description TEXT,
    images TEXT,
    active BIT,
    ismenu BIT,
    ishome BIT,
    orderby INTEGER
);

CREATE TABLE eng_teacher (
    id INTEGER PRIMARY KEY,
    fullname TEXT,
    technique TEXT,
    avatar TEXT,
    description TEXT,
    active BIT,
    orderby INTEGER
);

CREATE TABLE eng_result (
    id INTEGER PRIMARY KEY,
    test_id INTEGER,
    username TEXT,
    point INTEGER,
    "date" TEXT
);

CREATE TABLE eng_favorite (
    favorite_id INTEGER PRIMARY KEY,
    username TEXT,
    lecture_id INTEGER,
    test_id INTEGER,
    "date" TEXT
);

CREATE TABLE eng_profile (
    profile_id INTEGER PRIMARY KEY,
    user_id INTEGER,
    fullname TEXT,
    phone TEXT,
    address TEXT,
    favorites TEXT,
    avatar TEXT,
    website TEXT
);

CREATE TABLE eng_level (
    "level" TEXT PRIMARY KEY,
    title TEXT
);

CREATE TABLE eng_format (
    format TEXT PRIMARY KEY,
    title TEXT
);

CREATE TABLE eng_code (
    code TEXT PRIMARY KEY,
    title TEXT
);

CREATE TABLE eng_practice (
    practice_id INTEGER PRIMARY KEY,
    course_id INTEGER NOT NULL REFERENCES eng_course(course_id),
    title TEXT,
    description TEXT
);

CREATE TABLE eng_classroom (
    classroom_id INTEGER PRIMARY KEY,
    code TEXT,
    title TEXT,
    contents TEXT,
    createdate TEXT,
    enddate TEXT,
    orderby INTEGER,
    ishot BIT,
    isspecial BIT,
    active BIT
);

CREATE TABLE eng_register (
    register_id INTEGER PRIMARY KEY,
    classroom_id INTEGER,
    fullname TEXT,
    phone TEXT,
    email TEXT,
    contents TEXT,
    "date" TEXT,
    "status" TEXT,
    active BIT
);

CREATE TABLE eng_excercise (
    excercise_id INTEGER PRIMARY KEY,
    lecture_id INTEGER NOT NULL REFERENCES eng_lecture(lecture_id),
    title TEXT,
    description TEXT,
    question TEXT,
    answer TEXT,
    "explain" TEXT,
    images TEXT,
    files TEXT,
    orderby INTEGER,
    active BIT
);

CREATE TABLE eng_schedule (
    schedule_id INTEGER PRIMARY KEY,
    title TEXT,
    contents TEXT,
    createdate TEXT,
    endate TEXT,
    active BIT,
    orderby INTEGER
);

CREATE TABLE core_config (
    config_key TEXT PRIMARY KEY,
    config_value TEXT
);

INSERT INTO core_config (config_key, config_value) VALUES ('title_web', 'English Center');
INSERT INTO core_config (config_key, config_value) VALUES ('info_company', 'English Center - English courses and TOEIC tests');
INSERT INTO core_config (config_key, config_value) VALUES ('webmail_smtpserver', '127.0.0.1');
INSERT INTO core_config (config_key, config_value) VALUES ('webmail_smtport', '2525');
INSERT INTO core_config (config_key, config_value) VALUES ('webmail_username', 'noreply@school.example');
INSERT INTO core_config (config_key, config_value) VALUES ('webmail_password', '');

INSERT INTO core_role (role_id, name, module) VALUES (1, 'Administrator', 'admin_core_config,admin_core_advertisement,admin_core_category,admin_core_contact,admin_core_faq,admin_core_news,admin_core_product,admin_core_introduction,admin_core_membership,admin_english_lecture,admin_english_test,admin_english_level,admin_english_question,admin_english_practice,admin_english_schedule,admin_english_tabletime,admin_english_teacher');

INSERT INTO eng_format (format, title) VALUES ('Photos', 'Photos');
INSERT INTO eng_format (format, title) VALUES ('QuestionResponse', 'QuestionResponse');
INSERT INTO eng_format (format, title) VALUES ('Conversations', 'Conversations');
INSERT INTO eng_format (format, title) VALUES ('Talks', 'Talks');
INSERT INTO eng_format (format, title) VALUES ('IncompleteSentences', 'IncompleteSentences');
INSERT INTO eng_format (format, title) VALUES ('TextCompletion', 'TextCompletion');
INSERT INTO eng_format (format, title) VALUES ('ReadingComprehensionSingle', 'ReadingComprehensionSingle');
INSERT INTO eng_format (format, title) VALUES ('ReadingComprehensionDouble', 'ReadingComprehensionDouble');

INSERT INTO eng_level ("level", title) VALUES ('Beginning', 'Beginning');
INSERT INTO eng_level ("level", title) VALUES ('Intermediate', 'Intermediate');
INSERT INTO eng_level ("level", title) VALUES ('Advanced', 'Advanced');
INSERT INTO eng_level ("level", title) VALUES ('Working', 'Working');
INSERT INTO eng_level ("level", title) VALUES ('Proficiency', 'Proficiency');
INSERT INTO eng_level ("level", title) VALUES ('Professional', 'Professional');

-- The admin: user name admin, password admin123, e-mail admin@school.example (stored encrypted).
INSERT INTO core_user (user_id, role_id, username, password, email, startdate, options, isadmin, active)
VALUES (1, 1, 'yMumr66N2CQ=', '2ai1zb523DpVKehaBD3q9A==', 'rqdCac359PeiEGHK+DIoXM7YSt7QrE9u', '01/01/2026', '', 1, 1);
