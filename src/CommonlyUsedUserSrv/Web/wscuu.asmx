<%@ WebService Language="C#" Class="VALRELIO.Org.CommonlyUsedUser.CUUService" %>
