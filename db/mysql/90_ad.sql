-- Active Directory sync: the procedure that only the directory sync's data-access method
-- PROFILE_DAL_MySQL.LoadProfileDetailsByID calls. Its table, CSR_PROFILES, belongs to the extras
-- schema file. (The sync's other procedures, UPDATE_USERS_ACTIVE_DIR, CSR_GROUPS_LOAD_ByName and
-- CSR_USERS_BRANCHES_DELETE_ALL, are in the users and groups schema files.)

DELIMITER //

-- The company's first profile, the one the sync gives the users it adds. P_CSR_PROFILE_ID is its ID
-- as text.
CREATE PROCEDURE IDPKG_SECURITY_POLICIES_GET_FIRST_PROFILE_WITH_DETAILS(
  OUT P_ERROR_CODE VARCHAR(4000), OUT P_ERROR_MSG VARCHAR(4000), OUT P_CSR_PROFILE_ID VARCHAR(4000), IN P_CRG_COM_ID INT)
BEGIN
  SELECT MIN(ID) INTO P_CSR_PROFILE_ID FROM CSR_PROFILES WHERE CRG_COM_ID = P_CRG_COM_ID;
  SET P_ERROR_MSG = 'null';
END //

DELIMITER ;
