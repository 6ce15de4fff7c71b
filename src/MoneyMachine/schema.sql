-- Tables of MoneyMachine (MySQL / MariaDB). Candles go into one table a month, kurzy_YYYYMM,
-- made from the model table `kurzy`:  CREATE TABLE IF NOT EXISTS `kurzy_202612` LIKE `kurzy`;

CREATE TABLE IF NOT EXISTS `zapasy` (
  `id` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` VARCHAR(255) NOT NULL,
  `dateStart` DATETIME NOT NULL,
  `typTrhu` INT NOT NULL
);

CREATE TABLE IF NOT EXISTS `trhy` (
  `id` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `idZapasu` BIGINT NOT NULL,
  `marketID` BIGINT NOT NULL,
  `nazev` VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS `selections` (
  `id` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `marketID` BIGINT NOT NULL,
  `nazev` VARCHAR(255) NOT NULL,
  `isWin` BOOLEAN NOT NULL DEFAULT FALSE
);

CREATE TABLE IF NOT EXISTS `kurzy` (
  `id` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `marketID` BIGINT NOT NULL,
  `selectionID` VARCHAR(255) NOT NULL,
  `typ` INT NOT NULL,
  `dateOpen` DATETIME NOT NULL,
  `openPrice` DOUBLE NOT NULL,
  `closePrice` DOUBLE NOT NULL,
  `lowPrice` DOUBLE NOT NULL,
  `highPrice` DOUBLE NOT NULL,
  `volume` DOUBLE NOT NULL,
  `minutes` INT NOT NULL
);

CREATE TABLE IF NOT EXISTS `obchody` (
  `id` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `marketID` BIGINT NOT NULL,
  `strategyId` VARCHAR(255) NOT NULL,
  `matchName` VARCHAR(255),
  `likvidita_start` BIGINT,
  `kurzStart` DOUBLE,
  `datumSazky` DATETIME,
  `kurzSazky` DOUBLE,
  `volume` DOUBLE,
  `kurzKonec` DOUBLE,
  `datumKonec` DATETIME,
  `druhSazky` INT,
  `userParametr` VARCHAR(255),
  `testMode` BOOLEAN,
  `isWin` BOOLEAN
);
