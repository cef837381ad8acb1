-- Sample data of the stand-ins, run once by Amostra.cs on a new banco.db: what the contracts web
-- services (ServidorSoap.cs) keep in their own database, and the customer database's constraint
-- messages with the procedure that reads them (run by ServidorTds.cs on EXEC).
CREATE TABLE ws_usuario (login TEXT PRIMARY KEY, senha TEXT, SEG_Usuario_ID TEXT, CORP_Pessoa_ID TEXT, nome TEXT);
CREATE TABLE ws_documento (id INTEGER PRIMARY KEY, nome TEXT, caminho TEXT, arquivo TEXT);
CREATE TABLE ws_signatario (documento_id INTEGER, nome TEXT, cpf TEXT, tag TEXT, SEG_Usuario_ID TEXT, CORP_Pessoa_ID TEXT, validador INTEGER, assinado INTEGER);
INSERT INTO ws_usuario VALUES ('maria', '1234', '10', '', 'MARIA DA SILVA'),
    ('fornecedor', '1234', '20', '77', 'PAPELARIA MODELO LTDA');
INSERT INTO ws_documento VALUES (1, 'Contrato de fornecimento nº 1/2025', 'contratos/contrato1.pdf', 'contrato1.pdf'),
    (2, 'Termo aditivo nº 2/2025', 'contratos/contrato2.pdf', 'contrato2.pdf');
INSERT INTO ws_signatario VALUES
    (1, 'MARIA DA SILVA', '12345678901', '#assinatura_responsavel#', '10', NULL, 0, 0),
    (1, 'JOÃO PEREIRA', '98765432100', '#assinatura_fornecedor#', NULL, '77', 0, 0),
    (2, 'MARIA DA SILVA', '12345678901', '#assinatura_responsavel#', '10', NULL, 0, 0),
    (2, 'JOÃO PEREIRA', '98765432100', '#assinatura_fornecedor#', NULL, '77', 0, 0);

CREATE TABLE SYS_Constrains (NomeConstraint TEXT PRIMARY KEY COLLATE NOCASE, Mensagem TEXT);
INSERT INTO SYS_Constrains VALUES ('FK_PEDIDO_CLIENTE', 'O cliente informado não está cadastrado.'),
    ('IX_CLIENTE_CPF', 'Já existe um cliente cadastrado com este CPF.');
CREATE TABLE sys_procedimento (nome TEXT PRIMARY KEY COLLATE NOCASE, parametros TEXT, corpo TEXT);
INSERT INTO sys_procedimento VALUES ('Sp_SYS_ConstrainsConsDS', '@NomeConstraint',
    'SELECT NomeConstraint, Mensagem FROM SYS_Constrains WHERE NomeConstraint = @NomeConstraint');
