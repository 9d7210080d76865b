-- Test data for the public jobs. Members are made by the tests through the sign-up handler.
INSERT INTO core_category (category_id, parent, title, options, active, ismenu, ishome, orderby, metadescription, metakeyword) VALUES
(1, NULL, 'School News', 'news', 1, 1, 1, 2, 'News of the school', 'school news'),
(2, 1, 'Events', 'news', 1, 1, 0, 1, '', ''),
(3, NULL, 'About Us', 'introduction', 1, 1, 0, 1, '', '');

INSERT INTO core_new (news_id, category_id, category, tag, title, description, contents, images, createdate, publishdate, hit, ishot, isspecial, ishome, active) VALUES
(1, 1, '1', '', 'Summer Classes Open', 'Enrol now', '<p>Summer classes start in June.</p>', '', '01/05/2026', '2026-05-01', 0, 1, 1, 1, 1),
(2, 1, '1', '', 'Exam Results Published', 'See your score', '<p>Results are online.</p>', '', '02/05/2026', '2026-05-02', 0, 0, 0, 1, 1);

INSERT INTO core_introduction (introduction_id, category_id, title, contents, "date", metakeyword, metadescription, hit, orderby, ishome, active) VALUES
(1, 3, 'Our Center', '<p>Founded in 2010.</p>', '01/01/2026', 'center', 'About our center', 0, 1, 0, 1);

INSERT INTO core_advertisement (advertisement_id, url, images, width, height, active, orderby) VALUES
(1, 'http://ads.example/', '/uploads/ads/banner.png', '300', '', 1, 1);

INSERT INTO eng_course (course_id, title, description, images, active, ismenu, ishome, orderby) VALUES
(1, 'Toeic Course', 'Prepare for the TOEIC', '', 1, 1, 1, 1);

INSERT INTO eng_table (table_id, course_id, parent, "level", title, images, orderby, hit, active) VALUES
(1, 1, NULL, 'Beginning', 'Grammar', '', 1, 0, 1),
(2, 1, 1, 'Beginning', 'Tenses', '', 1, 0, 1);

INSERT INTO eng_lecture (lecture_id, table_id, question_id, code, title, english, vietnam, note, images, files, createdate, orderby, hit, active) VALUES
(1, 2, '1', NULL, 'Present Simple', 'I work every day.', 'Toi lam viec moi ngay.', 'Habits', '', '/uploads/lecture/present.mp3', '01/05/2026', 3, 0, 1),
(2, 2, '', 'VIP', 'Past Simple', 'I worked yesterday.', 'Hom qua toi lam viec.', 'Members', '', NULL, '02/05/2026', 2, 0, 1),
(3, 2, '1,2,3,4,5,6,7,8', NULL, 'All Formats', 'Every format.', 'Moi dang.', '', '', '', '03/05/2026', 1, 0, 1);

INSERT INTO eng_excercise (excercise_id, lecture_id, title, description, question, answer, "explain", images, files, orderby, active) VALUES
(1, 1, 'Verb form', 'Fill in the verb', 'He ___ (work) every day.', 'works', 'Third person adds s.', '', NULL, 1, 1);

-- One question per format; option lines use the three forms "(A)", "A." and "A)"; question 5 has no options (a text box).
INSERT INTO eng_question (question_id, title, format, question, question2, question3, question4, question5, answer, answer2, answer3, answer4, answer5, description, images, files, media, "explain", active) VALUES
(1, 'Photo 1', 'Photos', 'Look at the picture.
(A) A man is reading.
(B) A man is running.
(C) A man is eating.', NULL, NULL, NULL, NULL, 'A', NULL, NULL, NULL, NULL, '', '/uploads/question/photo1.jpg', '/uploads/question/photo1.mp3', '', 'The man holds a book.', 1),
(2, 'Response 1', 'QuestionResponse', 'Where is the station?
A. At nine.
B. Next to the bank.
C. Yes, I do.', NULL, NULL, NULL, NULL, 'B ', NULL, NULL, NULL, NULL, '', '', '/uploads/question/response1.mp3', '', 'It asks for a place.', 1),
(3, 'Conversation 1', 'Conversations', 'Who is speaking?
A) Two teachers
B) Two students
C) A doctor', 'Where are they?
A) At school
B) At home', 'When is the exam?
A) Today
B) Tomorrow
C) Next week', NULL, NULL, 'b', 'a', 'c', NULL, NULL, '', '', '/uploads/question/conversation1.mp3', '', 'Conversation explained.', 1),
(4, 'Talk 1', 'Talks', 'What is announced?
A. A delay
B. A sale', 'How long?
A. One hour
B. Two hours', 'What should people do?
A. Wait
B. Leave', NULL, NULL, 'a', 'b', 'a', NULL, NULL, '', '', NULL, '', 'Talk explained.', 1),
(5, 'Sentence 1', 'IncompleteSentences', 'She ___ to school every day.', NULL, NULL, NULL, NULL, 'Goes', NULL, NULL, NULL, NULL, '', '', '', '', 'Present simple.', 1),
(6, 'Text 1', 'TextCompletion', 'We are (1) ___ to announce
(A) pleased
(B) please', '(2) ___ new office
(A) our
(B) us', 'It (3) ___ on Monday.
(A) open
(B) opens', NULL, NULL, 'a', 'a', 'b', NULL, NULL, '', '', '', '', 'Text explained.', 1),
(7, 'Reading 1', 'ReadingComprehensionSingle', 'What is the notice about?
A. A meeting
B. A party', 'When?
A. Monday
B. Friday', 'Where?
A. Room 1
B. Room 2', 'Who?
A. Staff
B. Guests', NULL, 'a', 'b', 'a', 'a', NULL, 'Staff meeting on Monday
in Room 1.', '/uploads/question/notice.jpg', '/uploads/question/notice.mp3', '', 'Single explained.', 1),
(8, 'Reading 2', 'ReadingComprehensionDouble', 'Why was the e-mail sent?
A. To order
B. To complain', 'What was wrong?
A. Late delivery
B. Wrong colour', 'Who replied?
A. The manager
B. The driver', 'What is offered?
A. A refund
B. A gift', 'When will it arrive?
A. Today
B. Next week', 'b', 'a', 'a', 'a', 'b', 'E-mail: my order is late.
Reply: sorry, a refund is coming.', '', '', '', 'Double explained.', 1);

INSERT INTO eng_test (test_id, course_id, code, title, description, isrequest, orderby, active, username, "date") VALUES
(1, 1, '', 'Toeic Mini Test', 'Every part once', 0, 1, 1, NULL, '01/05/2026'),
(2, 1, '', 'Member Test', 'Log in first', 1, 2, 1, 'p10member', '02/05/2026');

INSERT INTO eng_part (part_id, test_id, format, question_id, title, files, orderby, active) VALUES
(1, 1, 'Photos', '1', '', '/uploads/part/part1.mp3', 1, 1),
(2, 1, 'QuestionResponse', '2', '', '', 2, 1),
(3, 1, 'Conversations', '3', '', '', 3, 1),
(4, 1, 'Talks', '4', '', '', 4, 1),
(5, 1, 'IncompleteSentences', '5', '', '', 5, 1),
(6, 1, 'TextCompletion', '6', '', '', 6, 1),
(7, 1, 'ReadingComprehensionSingle', '7', '', '', 7, 1),
(8, 1, 'ReadingComprehensionDouble', '8', '', '', 8, 1),
(9, 2, 'IncompleteSentences', '5', '', '', 1, 1);

INSERT INTO eng_practice (practice_id, course_id, title, description) VALUES (1, 1, 'Listening Practice', 'Practise short dialogues');
INSERT INTO eng_teacher (id, fullname, technique, avatar, description, active, orderby) VALUES
(1, 'Anna Smith', 'IELTS speaking', '', 'Ten years of teaching.
Cambridge certified.', 1, 1),
(2, 'Ben Lee', 'Grammar', '', NULL, 1, 2);
INSERT INTO eng_schedule (schedule_id, title, contents, createdate, endate, active, orderby) VALUES
(1, 'Evening Class Opening', 'Monday and Wednesday', '01/07/2026', '30/09/2026', 1, 1),
(2, 'Old Schedule', 'Closed', '01/01/2020', '01/02/2020', 0, 2);
INSERT INTO eng_classroom (classroom_id, code, title, contents, createdate, enddate, orderby, active) VALUES
(1, 'T500', 'TOEIC 500 Class', 'Twelve weeks', '01/07/2026', '30/09/2026', 1, 1),
(2, 'I600', 'IELTS Class', 'Ten weeks', '01/06/2026', '30/08/2026', 2, 1);
INSERT INTO eng_code (code, title) VALUES ('VIP', 'VIP members');
