-- A small sample: one store, one till (1203, shown as till 3), two currencies, a few sales days.

insert into magasin (no_magasin, code_magasin, nom) values (12, 'PARIS01', 'Paris Bastille');

insert into monnaies (no_monnaies, code, libelle, symbole, decimales, culture, principale) values
	(1, 'EUR', 'Euro', '€', 2, 'fr-FR', true),
	(2, 'USD', 'Dollar US', '$', 2, 'en-US', false);

insert into entvte (no_entvte, reference, date_vte, no_magasin, caisse, ouverture, fermeture, cloture) values
	(1, 'JV-20260601', '2026-06-01', 12, 1203, true, true, false),
	(2, 'JV-20260602', '2026-06-02', 12, 1203, true, true, false),
	(3, 'JV-20260603', '2026-06-03', 12, 1203, true, true, true),
	(4, 'JV-20260604', '2026-06-04', 12, 1203, false, false, false),
	(5, 'JV-20260605', '2026-06-05', 12, 1203, true, false, false),
	(6, 'JV-20991231', '2099-12-31', 12, 1203, true, true, false),
	(7, 'JV-20260606', '2026-06-06', 12, 1203, true, true, false);
alter sequence entvte_no_entvte_seq restart with 8;

insert into especes (no_entvte, no_monnaies, montant) values
	(1, 1, 850.00), (1, 1, 120.50), (1, 2, 200.00),
	(2, 1, 640.00), (2, 2, 75.25),
	(7, 1, 720.00);

insert into fraiscaisse (no_entvte, no_monnaies, libelle, montant) values
	(1, 1, 'Fournitures', 30.00),
	(2, 1, 'Timbres', 12.40);

-- Day 1 counted: a float of 150.00 (1 x 100, 1 x 50) and a deposit of 940.50.
insert into gestioncaisse (no_entvte, no_monnaies, fondcaisse, remisebanque, fc_b100, fc_b050, rb_b100, rb_b050, rb_b020, rb_pc50) values
	(1, 1, 150.00, 940.50, 1, 1, 9, 0, 2, 1);

-- Day 1 in dollars: the deposit's total was typed (200.00) without counting the notes.
insert into gestioncaisse (no_entvte, no_monnaies, fondcaisse, remisebanque) values
	(1, 2, 0, 200.00);
