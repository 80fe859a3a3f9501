-- Schema of the sales days' cash counts (Ventes).

create table magasin (
	no_magasin bigint primary key,
	code_magasin text not null unique,
	nom text not null
);

-- Currencies: symbol, number of decimals and the culture whose number format they use.
create table monnaies (
	no_monnaies bigint primary key,
	code text not null unique,
	libelle text not null,
	symbole text not null,
	decimales integer not null default 2,
	culture text not null,
	principale boolean not null default false
);

-- Sales days of a till: opened, till closed, day closed (no more changes).
create table entvte (
	no_entvte bigserial primary key,
	reference text not null unique,
	date_vte date not null,
	no_magasin bigint not null references magasin,
	caisse integer not null,
	ouverture boolean not null default false,
	fermeture boolean not null default false,
	cloture boolean not null default false
);

-- Cash takings of a sales day.
create table especes (
	no_especes bigserial primary key,
	no_entvte bigint not null references entvte,
	no_monnaies bigint not null references monnaies,
	montant numeric(12,2) not null
);

-- Till expenses paid in cash during a sales day.
create table fraiscaisse (
	no_fraiscaisse bigserial primary key,
	no_entvte bigint not null references entvte,
	no_monnaies bigint not null references monnaies,
	libelle text not null,
	montant numeric(12,2) not null
);

-- Float (fc_) and bank deposit (rb_) of a sales day in one currency, with their counts.
create table gestioncaisse (
	no_gestioncaisse bigserial primary key,
	no_entvte bigint not null references entvte,
	no_monnaies bigint not null references monnaies,
	fondcaisse numeric(12,2) not null default 0,
	remisebanque numeric(12,2) not null default 0,
	fc_b1000 integer not null default 0,
	fc_b500 integer not null default 0,
	fc_b200 integer not null default 0,
	fc_b100 integer not null default 0,
	fc_b050 integer not null default 0,
	fc_b020 integer not null default 0,
	fc_b010 integer not null default 0,
	fc_b005 integer not null default 0,
	fc_p010 integer not null default 0,
	fc_p005 integer not null default 0,
	fc_p002 integer not null default 0,
	fc_p001 integer not null default 0,
	fc_pc50 integer not null default 0,
	fc_pc20 integer not null default 0,
	fc_pc10 integer not null default 0,
	fc_pc05 integer not null default 0,
	fc_pc02 integer not null default 0,
	fc_pc01 integer not null default 0,
	rb_b1000 integer not null default 0,
	rb_b500 integer not null default 0,
	rb_b200 integer not null default 0,
	rb_b100 integer not null default 0,
	rb_b050 integer not null default 0,
	rb_b020 integer not null default 0,
	rb_b010 integer not null default 0,
	rb_b005 integer not null default 0,
	rb_p010 integer not null default 0,
	rb_p005 integer not null default 0,
	rb_p002 integer not null default 0,
	rb_p001 integer not null default 0,
	rb_pc50 integer not null default 0,
	rb_pc20 integer not null default 0,
	rb_pc10 integer not null default 0,
	rb_pc05 integer not null default 0,
	rb_pc02 integer not null default 0,
	rb_pc01 integer not null default 0,
	unique (no_entvte, no_monnaies)
);
